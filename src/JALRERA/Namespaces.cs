// Namespaces that files import and no type fills.
namespace JALRERA.Exception
{
}

namespace JALRERA.UI.Extentions
{
}

namespace JALRERA.Arukoi.Data
{
}
