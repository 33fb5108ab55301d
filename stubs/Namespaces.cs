// Stand-in for the Parse and SDF libraries: the scripts name only their namespaces.
namespace Parse { }
namespace SDF { }
