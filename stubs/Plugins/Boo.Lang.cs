// Stand-in for the Boo runtime, which no registry serves: nothing of it is called, so this only
// declares the namespaces that three scripts import.
namespace Boo.Lang { }
namespace Boo.Lang.Runtime { }
