/*
 * Event arguments that carry only a settable message string, which is null until assigned.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
	private string message;

		public AdFailedToLoadEventArgs ()
		{
		}

		public string Message {
			get {
				return message;
			}

			set {
				message = value;
			}
		}
	}
}
