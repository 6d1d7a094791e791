/*
 * After delay seconds, loops the LineRenderer's alpha forever. FadeIn tweens from max to min, and
 * its completion calls FadeOut. FadeOut tweens from min to max, and its completion calls FadeIn
 * again. Each iTween update calls SetAlpha, which writes the same alpha into both gradient
 * colours.
 */
using UnityEngine;
using System.Collections;

	public class FadeLineRenderer : MonoBehaviour 
	{
	    public float delay = 0;
	    public float min = 0.2f;
	    public float max = 0.4f;   
	    public float time = 2;

		/// <summary>
		/// Only the alpha of these two colours ever changes, so the RGB of the gradient stays
		/// fixed.
		/// </summary>
		private Color mStart = new Color(142.0f / 255.0f, 57.0f / 255.0f, 253.0f / 255.0f, 102.0f / 255.0f);  
		private Color mEnd = new Color(245.0f / 255.0f, 175.0f / 255.0f, 255.0f / 255.0f, 102.0f / 255.0f);  

	    void Start()
	    {
			Invoke("FadeIn", delay);
	    }
	
	    void SetAlpha(float newAlpha)
	    {
	       // The LineRenderer is looked up again on every tween update instead of being cached.
	       LineRenderer line = GetComponent<LineRenderer>();    
			mStart.a = newAlpha;
			mEnd.a = newAlpha;
			line.SetColors(mStart, mEnd);
	    }

		void FadeOut()
		{
			Hashtable args = new Hashtable();

			if(!args.ContainsKey("easetype"))
				args.Add("easetype", "linear");
			args.Add("time", time);
			if(!args.ContainsKey("from"))
				args.Add("from", min);
			if(!args.ContainsKey("to"))
				args.Add("to", max);

			// iTween calls SetAlpha by name with each interpolated float. oncompletetarget sends
			// the completion message back to this object, which keeps the loop going.
			args.Add("onupdate", "SetAlpha");
			args.Add("oncomplete", "FadeOut_Complete");
			args.Add("oncompletetarget", gameObject);

			iTween.ValueTo(gameObject, args);
		}

		void FadeOut_Complete()
		{			
			FadeIn();
		}
		
		void FadeIn()
		{
			Hashtable args = new Hashtable();

			if(!args.ContainsKey("easetype"))
				args.Add("easetype", "linear");
			args.Add("time", time);
			if(!args.ContainsKey("from"))
				args.Add("from", max);
			if(!args.ContainsKey("to"))
				args.Add("to", min);

			args.Add("onupdate", "SetAlpha");
			args.Add("oncomplete", "FadeIn_Complete");
			args.Add("oncompletetarget", gameObject);

			iTween.ValueTo(gameObject, args);
		}

		void FadeIn_Complete()
		{
			FadeOut();
		}
	}
