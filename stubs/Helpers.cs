// Stand-in for System.Web.Helpers, which Mono does not ship and every Razor view imports.
namespace System.Web.Helpers { public class Placeholder { } }
