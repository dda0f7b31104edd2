// Stand-in for the Prime31 plug-ins' namespace (Prime31, not rebuilt): SoundManager imports it but uses none of its members (its tweens come from the global GoKit names), so the namespace is declared with nothing in it.
namespace Prime31
{
}
