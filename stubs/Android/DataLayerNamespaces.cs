// Stand-in for namespaces the data layer imports without using a type of them (Acr.UserDialogs,
// Android.Net, Android.Views, Android.Widget, Java.Net). A namespace reaches another assembly only
// with a type in it, hence one internal marker each. Temporary: the full Android stand-in
// declares them with their types.
namespace Acr.UserDialogs { internal static class Marker { } }
namespace Android.Net { internal static class Marker { } }
namespace Android.Views { internal static class Marker { } }
namespace Android.Widget { internal static class Marker { } }
namespace Java.Net { internal static class Marker { } }
