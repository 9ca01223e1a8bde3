// Stands in for the plug-in namespaces Prime31 and Uzu, named only in GameController's using lines.
// A namespace from another assembly needs a type in it (else CS0246): one marker each, unused.
namespace Prime31
{
	public class Prime31Marker { }
}

namespace Uzu
{
	public class UzuMarker { }
}
