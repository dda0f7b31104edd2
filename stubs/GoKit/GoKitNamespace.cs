// Stand-in for the GoKit tween engine's GoKit namespace (plug-in not shipped): some callers import it; every GoKit type they use lives in the global namespace.
namespace GoKit
{
}
