// Stand-in for the Android host (no Android workload here): Android.App.
namespace Android.App
{
}
