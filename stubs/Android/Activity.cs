// Stand-in for the Android app objects that cross the bridge: android.content.Context (the application
// context) and android.app.Activity (the game's activity, UnityPlayer.currentActivity).
namespace android.content
{
    public class Context
    {
    }
}

namespace android.app
{
    using android.content;

    public class Activity : Context
    {
        // One application behind the activity, the same object on every call.
        readonly Context application = new Context();

        public Context getApplicationContext()
        {
            return application;
        }
    }
}
