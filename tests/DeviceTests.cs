/*
 * Checks four device-facing components against the test host: the cross-promotion banner's arrows
 * and store links, the rate button's store link, the share button's screenshot and send intent,
 * and the viewport camera's rect. Each test builds only the objects it needs with Make and drives
 * them by direct calls or by SendMessage("OnClick"), as NGUI would. It then advances frames with
 * Host.Step and reads back what Host recorded (opened URLs, Java calls, files written) or the
 * analytics hit list. Only the banner test boots the game scene first.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>J14 cross-promo banner, J15 rate us, J16 share, J17 viewport camera.</summary>
public class DeviceTests : GameTest
{
	[Fact]
	public void J14_BannerTogglesItsArrowsAndOpensTheStorePageOfEachIcon ()
	{
		Boot ();
		// Fill gives the banner's unset GameObject and label fields objects of their own, so
		// upArrow and downArrow exist for the toggle to switch.
		CrossPromoBanner banner = Fill (Make ("Banner", null, 0f, 0f, typeof(CrossPromoBanner)).GetComponent<CrossPromoBanner> ());
		// Hiding the down arrow sets a known start state, so each of the two toggles must swap
		// which arrow is shown.
		banner.downArrow.SetActive (false);
		banner.OnBannerToggleButtonClicked ();
		Assert.False (banner.upArrow.activeSelf);
		Assert.True (banner.downArrow.activeSelf);
		banner.OnBannerToggleButtonClicked ();
		Assert.True (banner.upArrow.activeSelf);

		// Three icon ids are clicked but only two URLs are expected, in click order, so one of
		// these ids leads to no store page.
		banner.OnCrossPromoIconClicked ("3");
		banner.OnCrossPromoIconClicked ("8");
		banner.OnCrossPromoIconClicked ("9");
		Assert.Equal (new[] { "market://details?id=com.prideto.princess.hair.salon", "market://details?id=com.prideto.naildoctor" }, Host.OpenedUrls);
		Assert.Contains ("event CrossPromo|Click|com.prideto.naildoctor|1", Analytics.hits);
	}

	[Fact]
	public void J15_RateUsOpensTheStorePageOfItsPackage ()
	{
		GameObject button = Make ("RateUs", null, 0f, 0f, typeof(RateUs));
		button.GetComponent<RateUs> ().pkgName = "com.example.game";
		// pkgName is set before the click, so the opened URL is the store scheme with that package
		// appended.
		button.SendMessage ("OnClick");
		Assert.Equal ("market://details?id=com.example.game", Host.OpenedUrls [0]);
	}

	[Fact]
	public void J16_ShareWritesAPngOfTheScreenAndHandsItToTheShareIntentOnce ()
	{
		GameObject button = Make ("Share", null, 0f, 0f, typeof(Share));
		// Two clicks before any frame runs still yield one PNG and one startActivity below, so a
		// second click while a share is pending starts nothing new.
		button.SendMessage ("OnClick");
		button.SendMessage ("OnClick");
		// The capture and the intent happen on a later frame than the click, so one Step must run
		// before the checks.
		Host.Step ();
		string[] pngs = Directory.GetFiles (Application.persistentDataPath, "*.png");
		Assert.Single (pngs);
		byte[] png = File.ReadAllBytes (pngs [0]);
		// These twelve bytes are the PNG signature followed by the length 13 of the IHDR chunk.
		Assert.Equal (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13 }, png [0..12]);
		// Bytes 16 to 19 hold the IHDR width as a big-endian integer; it must equal Screen.width,
		// so the whole screen width was captured.
		Assert.Equal (Screen.width, png [16] << 24 | png [17] << 16 | png [18] << 8 | png [19]);
		Assert.Contains ("new android.content.Intent().setAction(android.content.Intent.ACTION_SEND)", Host.JavaCalls);
		Assert.Contains ("new android.content.Intent().putExtra(android.content.Intent.EXTRA_STREAM, android.net.Uri.parse(file://" + pngs [0] + "))", Host.JavaCalls);
		Assert.Single (Host.JavaCalls.FindAll (c => c.EndsWith (".startActivity(new android.content.Intent())")));

		// A click after the first share has run starts another activity, so the count reaches two.
		button.SendMessage ("OnClick");
		Host.Step ();
		Assert.Equal (2, Host.JavaCalls.FindAll (c => c.EndsWith (".startActivity(new android.content.Intent())")).Count);
	}

	[Fact]
	public void J17_ViewportFollowsItsCornersAndKeepsItsRectWithoutThem ()
	{
		GameObject source = Make ("UICamera", null, 0f, 0f, typeof(Camera));
		source.tag = "MainCamera";
		// The source camera spans 768 units vertically, so the corners' y of 192 and -192 map to
		// viewport 0.75 and 0.25, giving y 0.25 and height 0.5; x maps the same way at the host
		// screen's aspect.
		source.camera.orthographicSize = 384f;
		UIViewport viewport = Make ("Viewport", null, 0f, 0f, typeof(Camera), typeof(UIViewport)).GetComponent<UIViewport> ();
		viewport.topLeft = Make ("TopLeft", null, -256f, 192f).transform;
		viewport.bottomRight = Make ("BottomRight", null, 256f, -192f).transform;
		Host.Step ();
		Assert.Equal (new Rect (0.25f, 0.25f, 0.5f, 0.5f), viewport.camera.rect);
		Assert.Equal (0.5f, viewport.camera.orthographicSize);

		// With one corner gone the viewport stops following: moving topLeft afterwards leaves the
		// rect as it was.
		viewport.bottomRight = null;
		viewport.topLeft.position = new Vector3 (-512f, 384f, 0f);
		Host.Step ();
		Assert.Equal (new Rect (0.25f, 0.25f, 0.5f, 0.5f), viewport.camera.rect);
	}
}
