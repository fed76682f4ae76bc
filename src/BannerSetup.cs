/*
 * On Awake, lays out the widgets from AppSettings.Banner. With a banner, the menu and user widget
 * bottoms are raised by 16% of the root's manual height and the banner fills the space below.
 * Without one, the anchors are zeroed and the banner is hidden.
 */
using UnityEngine;

public class BannerSetup : MonoBehaviour {

	public UIWidget menuWidget;
	public UIWidget bannerWidget;
	public UIWidget userWidget;
	public UIRoot uiRoot;

	void Awake() {
		menuWidget.gameObject.SetActive (true);
		if (AppSettings.Banner) {
			ShowBanner();
		} else {
			HideBanner();
		}
	}
	void ShowBanner () {
		int verticalSpace = (int)(uiRoot.manualHeight * 0.16F);
		bannerWidget.gameObject.SetActive (true);
		menuWidget.bottomAnchor.absolute = verticalSpace;
		userWidget.bottomAnchor.absolute = verticalSpace;
		bannerWidget.topAnchor.absolute = verticalSpace;
	}
	
	void HideBanner() {
		menuWidget.bottomAnchor.absolute = 0;
		userWidget.bottomAnchor.absolute = 0;
		bannerWidget.topAnchor.absolute = 0;
		bannerWidget.gameObject.SetActive (false);
	}
	
}
