// A namespace that files of this part import while nothing of it is called.
namespace FENDATIX.Wood.Global.ProductLine
{
}
