// Stand-in for the Java types Com.Google.Android.Gms.Common.Api.Result and GoogleApiClient that the generated Play Games JNI wrapper names.
using System;
using Google.Developers;

namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result { }

    public class GoogleApiClient : JavaObjWrapper
    {
        public GoogleApiClient(IntPtr ptr) : base(ptr) { }
    }
}
