/*
 * Contract for showing and dismissing platform alerts, forwarding events, and registering a
 * dismiss callback.
 */
namespace PaperPlaneTools
{
	using System;
	
	public interface IAlertPlatformAdapter
	{
		void SetOnDismiss(Action action);
		void Show(Alert alert);
		void Dismiss();
		void HandleEvent(string name, string value);
	}
}
