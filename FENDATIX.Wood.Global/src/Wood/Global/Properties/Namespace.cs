// The namespace of the project's properties, which CommonData.cs imports; nothing in it is
// called.
namespace FENDATIX.Wood.Global.Properties
{
}
