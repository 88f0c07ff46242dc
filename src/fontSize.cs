/*
 * Adjusts the main camera's field of view for narrow screens and swaps the fonts of this object's
 * GUIText children for the screen height. It runs in Awake, before other components' Start. Every
 * child must have a GUIText.
 */
using UnityEngine;

public class fontSize : MonoBehaviour {
	public Font fontLowBig;
	public Font fontLowSmall;
	public Font fontHighBig;
	public Font fontHighSmall;
	public Font fontAndroidBig;
	public Font fontAndroidSmall;
    public Font fontAndroidHighBig;
	public Font fontAndroidHighSmall;
    
    private GameObject mainCamera;
	
	// Use this for initialization
	void Awake () {
        mainCamera = GameObject.Find("cameraParent/Main Camera");
        // Width/height of 0.57 or less uses a field of view of 22 and moves the near clip plane to
        // 18. Above that, up to 0.60, only the field of view changes, to 21.
        if ((float)Screen.width / (float)Screen.height <= 0.57f) {
            mainCamera.camera.fieldOfView = 22;
            mainCamera.camera.nearClipPlane = 18;
        }
        else if ((float)Screen.width / (float)Screen.height <= 0.60f) {
            mainCamera.camera.fieldOfView = 21;
        }
        // Heights up to 480 use the low fonts, up to 855 the Android fonts, and 1200 or more the
        // Android high fonts. Heights from 856 to 1199 keep their assigned fonts.
        if (Screen.height <= 480) {
			foreach (Transform child in transform) {
				// Only children set to fontHighBig get the big variant. Any other font, not just
				// fontHighSmall, is replaced with the small variant.
				if (child.guiText.font == fontHighBig) {
					child.guiText.font = fontLowBig;
				}
				else {
					child.guiText.font = fontLowSmall;
				}
			}
		}
		else if(Screen.height <= 855) {
			foreach (Transform child in transform) {
				if (child.guiText.font == fontHighBig) {
					child.guiText.font = fontAndroidBig;
				}
				else {
					child.guiText.font = fontAndroidSmall;
				}
			}
		}
        else if(Screen.height >= 1200) {
			foreach (Transform child in transform) {
				if (child.guiText.font == fontHighBig) {
					child.guiText.font = fontAndroidHighBig;
				}
				else {
					child.guiText.font = fontAndroidHighSmall;
				}
			}
		}
	}
}
