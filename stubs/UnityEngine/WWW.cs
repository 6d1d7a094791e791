// Stands in for UnityEngine's WWW and TextAsset; WWW reads file:// URLs only, at once.
using System.IO;

namespace UnityEngine
{
	public class WWW
	{
		public bool isDone { get { return true; } }
		public AudioClip audioClip { get; private set; }

		public WWW(string url)
		{
			byte[] bytes = new byte[0];
			string path = url.StartsWith("file://") ? url.Substring("file://".Length) : null;
			if(path != null && File.Exists(path))
				bytes = File.ReadAllBytes(path);
			audioClip = AudioClip.FromFile(Path.GetFileNameWithoutExtension(path ?? url), bytes);
		}

		/// <summary>
		/// threeD is ignored here; Unity's WWW uses it to make the clip 3D.
		/// </summary>
		public AudioClip GetAudioClip(bool threeD) { return audioClip; }
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		internal TextAsset(string name, string text)
		{
			this.name = name;
			this.text = text;
		}
	}
}
