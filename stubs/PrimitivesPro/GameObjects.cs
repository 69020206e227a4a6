// Stand-in for the outside mesh-cutting library (PrimitivesPro). ExplodeCUT imports the
// PrimitivesPro.GameObjects namespace but uses none of its types, so it only holds a marker.
namespace PrimitivesPro.GameObjects
{
	internal static class NamespaceMarker
	{
	}
}
