/*
 * Gives static C# entry points to functions linked into the app itself through the internal
 * import. Each public method calls its native function unless the code runs in the macOS editor,
 * where that check skips the call and the method does nothing; the check names only that editor
 * platform.
 */
using UnityEngine;

public class XcodeSDK
{
	[System.Runtime.InteropServices.DllImport("__Internal")]
		private static extern void _ShowMoreApp();
		
	[System.Runtime.InteropServices.DllImport("__Internal")]
		private static extern void _HideMoreApp();
		
	[System.Runtime.InteropServices.DllImport("__Internal")]
		private static extern void _JustHide();
		
	[System.Runtime.InteropServices.DllImport("__Internal")]
		private static extern void _JustShow();
	
	[System.Runtime.InteropServices.DllImport("__Internal")]
		private static extern void _JustStart();
	
	[System.Runtime.InteropServices.DllImport("__Internal")]
		private static extern void _UpdatePromo();
	
		[System.Runtime.InteropServices.DllImport("__Internal")]
		private static extern void _Rate();
		
		/// <summary>
		/// Like each wrapper below, it takes no arguments, returns nothing and reports no native
		/// result back to the caller.
		/// </summary>
		public static void ShowMoreApps(){
	
			if (Application.platform != RuntimePlatform.OSXEditor)
				_ShowMoreApp();
		}
		
		
		public static void HideMoreApps(){
	
			if (Application.platform != RuntimePlatform.OSXEditor)
				_HideMoreApp();
		}
		
	    public static void JustHide(){
	
			if (Application.platform != RuntimePlatform.OSXEditor)
				_JustHide();
		}
		
		public static void JustShow(){
	
			if (Application.platform != RuntimePlatform.OSXEditor)
				_JustShow();
		}
		
		public static void JustStart(){
	
			if (Application.platform != RuntimePlatform.OSXEditor)
				_JustStart();
		}
		
		public static void UpdatePromo(){
	
			if (Application.platform != RuntimePlatform.OSXEditor)
				_UpdatePromo();
		}
		
		public static void Rate(){
	
			if (Application.platform != RuntimePlatform.OSXEditor)
				_Rate();
		}
		
		
}
