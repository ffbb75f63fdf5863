// Stand-in for Audience Network's NativeAd: a native ad request; no ad is ever filled here.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace AudienceNetwork {
	public sealed class NativeAd : UnityEngine.Object, IDisposable {
		const string NoFill = "No fill";

		string placementId;
		GameObject impressionObject;
		Button[] clickableButtons;

		public NativeAd (string placementId) {
			this.placementId = placementId;
		}

		public FBNativeAdBridgeCallback NativeAdDidLoad { get; set; }
		public FBNativeAdBridgeErrorCallback NativeAdDidFailWithError { get; set; }
		public FBNativeAdBridgeCallback NativeAdWillLogImpression { get; set; }
		public FBNativeAdBridgeCallback NativeAdDidClick { get; set; }

		// Filled in by a loaded ad; none loads here, so they stay null.
		public string Title { get; private set; }
		public string CallToAction { get; private set; }
		public string CoverImageURL { get; private set; }
		public string IconImageURL { get; private set; }

		public Sprite CoverImage { get; private set; }
		public Sprite IconImage { get; private set; }

		/// <summary>
		/// Only stores them here; unlike the SDK, nothing logs an impression or reports a click on
		/// these buttons to NativeAdDidClick.
		/// </summary>
		public void RegisterGameObjectForImpression (GameObject gameObject, Button[] clickableButtons) {
			impressionObject = gameObject;
			this.clickableButtons = clickableButtons;
		}

		// The network answers at once that it has no ad for this placement.
		public void LoadAd () {
			if (NativeAdDidFailWithError != null) {
				NativeAdDidFailWithError(NoFill);
			}
		}

		public IEnumerator LoadCoverImage (string url) {
			WWW www = new WWW(url);
			yield return www;
			CoverImage = SpriteOf(www);
		}

		public IEnumerator LoadIconImage (string url) {
			WWW www = new WWW(url);
			yield return www;
			IconImage = SpriteOf(www);
		}

		static Sprite SpriteOf (WWW www) {
			if (!string.IsNullOrEmpty(www.error)) {
				return null;
			}
			Texture2D texture = www.texture;
			if (texture == null) {
				return null;
			}
			return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		}

		// An impression is logged only for a loaded ad, and none loads here.
		public void ExternalLogImpression () {
		}

		public void Dispose () {
			NativeAdDidLoad = null;
			NativeAdDidFailWithError = null;
			NativeAdWillLogImpression = null;
			NativeAdDidClick = null;
			impressionObject = null;
			clickableButtons = null;
			CoverImage = null;
			IconImage = null;
		}
	}
}
