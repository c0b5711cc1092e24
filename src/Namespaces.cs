// Namespaces that files import but take nothing from; declared so that their using lines resolve.

namespace Debugger
{
}

namespace FishPlayerData
{
}

namespace QWJsonLib
{
}

namespace ScComponent
{
}

namespace ScScripts.UI
{
}

namespace Sunny
{
}

namespace cShare
{
}

namespace Protocol
{
}
