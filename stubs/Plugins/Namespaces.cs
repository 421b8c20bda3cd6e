// Stand-in markers for namespaces the app only imports (a namespace needs a type to be importable).
namespace AVOSCloud { internal class Marker { } }
namespace AVOSCloud.Json { internal class Marker { } }
namespace PureMVC.Core { internal class Marker { } }
