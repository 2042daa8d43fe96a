// This code is auto-generated. Changes to this file may cause incorrect behavior and will be lost if
// the code is regenerated.
using System;
using Google.Developers;

namespace Com.Google.Android.Gms.Games
{
	/// <summary>
	/// JNI wrapper around the nested Java class; the $ names the inner class.
	/// </summary>
	public class Games_BaseGamesApiMethodImpl<R> : JavaObjWrapper
		where R : Com.Google.Android.Gms.Common.Api.Result
	{
		private const string CLASS_NAME = "com/google/android/gms/games/Games$BaseGamesApiMethodImpl";

		/// <summary>
		/// Wraps an existing Java object from its pointer.
		/// </summary>
		public Games_BaseGamesApiMethodImpl (IntPtr ptr) : base (ptr) { }

		/// <summary>
		/// Creates a new Java instance with the client as the constructor argument.
		/// </summary>
		public Games_BaseGamesApiMethodImpl (Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1) : base() {
			this.CreateInstance (CLASS_NAME, new object [] { arg_GoogleApiClient_1 });
		}
	}
}
