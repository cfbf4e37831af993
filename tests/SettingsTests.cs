/*
 * Checks the custom scene's sound and language settings and the ad client factory. The settings
 * tests press, slide and step frames through Play.Run, then read the saved values back from
 * SaveData. The ad test drives the banner and interstitial clients directly and watches their
 * callbacks through a small listener.
 */
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests
{
	[Fact]
	public void SlidersSaveTheVolumesAndPlayTheSamples()
	{
		Common.gListType = Common.LIST_TYPE.LIST_TYPE_CUSTOM;
		Play.Start("custom");
		Assert.Contains("image Header header_custom", Play.Screen());
		Assert.Contains("slider SoundCanvas/se 1.00", Play.Screen());
		Play.Run("slide SoundCanvas/se 0.5");
		// A slide right after the scene opens plays no sample. After 20 frames, each slide plays
		// its sample at the new volume.
		Assert.DoesNotContain("sample_se", Play.Out.ToString());
		Play.Run("frames 20", "slide SoundCanvas/se 0.3", "slide SoundCanvas/voice 0.6", "slide SoundCanvas/bgm 0.4");
		Assert.Equal(0.3f, SaveData.SE);
		Assert.Equal(0.6f, SaveData.VOICE);
		Assert.Equal(0.4f, SaveData.BGM);
		Assert.Contains("play sample_se volume 0.30", Play.Out.ToString());
		Assert.Contains("play sample_voice volume 0.60", Play.Out.ToString());
		// The BGM slider also sets the camera's audio source volume.
		Assert.Equal(0.4f, Play.Find<AudioSource>("Main Camera").volume);
	}

	[Fact]
	public void TheLanguageTogglesShowTheSaveAndApplyTheChoice()
	{
		Common.gListType = Common.LIST_TYPE.LIST_TYPE_CUSTOM;
		Play.Start("custom");
		// LANG 2 is saved and the scene restarted, so the toggles are built from it.
		SaveData.LANG = 2;
		Play.Load("custom");
		Assert.Null(Host.FindPath("LanguageCanvas"));
		// The language panel replaces the sound panel and shows toggle 2 on.
		Play.Run("press Custom/language", "frames 1");
		Assert.Null(Host.FindPath("SoundCanvas"));
		Assert.Contains("toggle LanguageCanvas/language/Toggle2 on", Play.Screen());
		Assert.Contains("toggle LanguageCanvas/language/Toggle1 off", Play.Screen());

		Play.Run("press LanguageCanvas/language/Toggle1");
		Assert.Equal(1, SaveData.LANG);
		Assert.Equal("English", Common.lang);
		Play.Run("press LanguageCanvas/language/Toggle2");
		Assert.Equal("Japanese", Common.lang);
		Play.Run("press LanguageCanvas/language/Toggle0");
		Assert.Equal(0, SaveData.LANG);
		// Toggle 0 follows the system language.
		Assert.Equal(Application.systemLanguage.ToString(), Common.lang);
		Play.Run("press Custom/sound");
		Assert.NotNull(Host.FindPath("SoundCanvas"));
	}

	class Listener : IAdListener
	{
		/// <summary>
		/// Keeps the message of a failed load; the other callbacks do nothing.
		/// </summary>
		public string failed;
		public void FireAdLoaded() {}
		public void FireAdFailedToLoad(string message) { failed = message; }
		public void FireAdOpened() {}
		public void FireAdClosing() {}
		public void FireAdClosed() {}
		public void FireAdLeftApplication() {}
	}

	[Fact]
	public void TheAdFactoryHandsOutClientsThatServeNoAd()
	{
		Listener banner = new Listener();
		IGoogleMobileAdsBannerClient b = GoogleMobileAdsClientFactory.GetGoogleMobileAdsBannerClient(banner);
		b.CreateBannerView("banner", new AdSize(), AdPosition.Bottom);
		b.LoadAd(new AdRequest());
		// The banner client reports a failed load, and the interstitial does the same and is not
		// loaded.
		Assert.NotNull(banner.failed);

		Listener full = new Listener();
		IGoogleMobileAdsInterstitialClient i = GoogleMobileAdsClientFactory.GetGoogleMobileAdsInterstitialClient(full);
		i.CreateInterstitialAd("interstitial");
		i.LoadAd(new AdRequest());
		Assert.NotNull(full.failed);
		Assert.False(i.IsLoaded());
	}
}
