/*
 * Dialog modes: the web-view mode is fixed at 0 and the share mode follows as 1.
 */
using UnityEngine;

namespace NativeDialogModes
{
	public enum eModes
	{
		WEBVIEW_DIALOG_MODE = 0,
		FAST_APP_SWITCH_SHARE_DIALOG,
	};
}
