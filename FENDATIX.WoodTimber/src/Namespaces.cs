// Namespaces that files of this part import while nothing of them is called.
namespace FENDATIX.WoodTimber.Core.Graphics
{
}

namespace FENDATIX.WoodTimber.Trace
{
}

namespace FendaTix.AutoCAD.Datas
{
}
