/*
 * Fades tk2d sprites and text meshes on this object and its children with iTween.ValueTo, whose
 * onupdate calls SetAlpha with each value. Every FadeOut and FadeIn overload ends in the Hashtable
 * version. That version fills in linear easing and 1→0 or 0→1 for any keys the caller left out.
 * The destroy variants add an oncomplete that destroys the object. Components are gathered once in
 * Awake, so ones added later are not faded.
 */
using UnityEngine;
using System.Collections;

	internal class Fader : MonoBehaviour
	{
		private tk2dSprite mSprite;
		private tk2dSlicedSprite mSliceSprite;
		private tk2dTextMesh mTextMesh;

		private tk2dSprite[] mSpriteChildren;
        private tk2dTextMesh[] mTextMeshChildren;

		public void Awake()
		{
			mSprite = GetComponent<tk2dSprite>();
			mSliceSprite = GetComponent<tk2dSlicedSprite>();
			mTextMesh = GetComponent<tk2dTextMesh>();
			mSpriteChildren = GetComponentsInChildren<tk2dSprite>();
			mTextMeshChildren = GetComponentsInChildren<tk2dTextMesh>();
		}

		#region FadeOut
		/// <summary>
		/// The caller's hashtable is changed in place. It must not already hold "onupdate", since
		/// Hashtable.Add throws on a duplicate key.
		/// </summary>
		public void FadeOut(Hashtable args)
		{
			if(!args.ContainsKey("easetype"))
				args.Add("easetype", "linear");
			if(!args.ContainsKey("from"))
				args.Add("from", 1.0f);
			if(!args.ContainsKey("to"))
				args.Add("to", 0.0f);

			args.Add("onupdate", "SetAlpha");

			iTween.ValueTo(gameObject, args);
		}

		public void FadeOut()
		{
			FadeOut(iTween.Hash(), false);
		}

		public void FadeOut(bool destroy)
		{
			FadeOut(iTween.Hash(), destroy);
		}

		public void FadeOut(Hashtable args, bool destroy)
		{
			// With destroy set, args must not already contain "oncomplete", or Add throws.
			if (destroy)
				args.Add("oncomplete", "DestroyObject");

			FadeOut(args);
		}

		private void DestroyObject()
		{
			Destroy(gameObject);
		}

		public void FadeIn(float time)
		{
			FadeIn(iTween.Hash("time", time));
		}

		public void FadeOut(float time)
		{
			FadeOut(iTween.Hash("time", time));
		}

		public void FadeOut(float time, bool destroy)
		{
			FadeOut(iTween.Hash("time", time), destroy);
		}

		#endregion

		#region FadeIn
		public void FadeIn(Hashtable args)
		{
			if(!args.ContainsKey("easetype"))
				args.Add("easetype", "linear");
			if(!args.ContainsKey("from"))
				args.Add("from", 0.0f);
			if(!args.ContainsKey("to"))
				args.Add("to", 1.0f);

			args.Add("onupdate", "SetAlpha");

			iTween.ValueTo(gameObject, args);

			// The unboxing cast needs a boxed float, so an int or double "from" throws here. Only
			// the base sprite on this object gets the start alpha at once, before the first tween
			// update.
			float from = (float)args["from"];
			tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite> ();
			if(sprite != null)
			{
				sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, from);
			}
		}

		public void FadeIn()
		{
			FadeIn(iTween.Hash());
		}
	#endregion

		/// <summary>
		/// The first component found wins: sprite, then sliced sprite, then text mesh. With none of
		/// them, the result is opaque white.
		/// </summary>
		private Color GetColor()
		{
			if(mSprite != null)
				return mSprite.color;

			if(mSliceSprite != null)
				return mSliceSprite.color;

            if (mTextMesh != null)
                return mTextMesh.color;

			return new Color(1, 1, 1, 1);
		}

		/// <summary>
		/// Unlike GetColor, this writes to every component present, and a text mesh gets both of
		/// its colours.
		/// </summary>
		private void SetColor(Color color)
		{
			if(mSprite != null)
				mSprite.color = color;

			if(mSliceSprite != null)
				mSliceSprite.color = color;

			if(mTextMesh != null)
            {
				mTextMesh.color = color;
                mTextMesh.color2 = color;
            }
		}

		/// <summary>
		/// GetComponentsInChildren also returns components on this object itself, so the root
		/// sprite is set twice. A root text mesh gets its Commit through the children loop.
		/// </summary>
		public void SetAlpha(float newAlpha)
		{
			Color color = GetColor();
			color.a = newAlpha;
			SetColor(color);	

			if(mTextMeshChildren != null)
            {
				foreach(tk2dTextMesh child in mTextMeshChildren)
				{
					color = child.color;
					color.a = newAlpha;
					child.color = color;

					color = child.color2;
					color.a = newAlpha;
					child.color2 = color;

					// Commit rebuilds the text mesh so the new colours show. The sprite loop below
					// needs no such call.
					child.Commit ();
				}
            }

			if(mSpriteChildren != null)
            {
				foreach(tk2dSprite child in mSpriteChildren)
				{
					color = child.color;
					color.a = newAlpha;
					child.color = color;
				}
            }
		}
	}
