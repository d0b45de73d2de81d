using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

namespace FENDATIX.WoodTimber
{
    public partial class TimberCommands
    {
        /// <summary>
        /// Adds the timbers named by the first argument: one entity name, a list of names or a
        /// selection set; entities that are not timbers are passed over. Returns the index of the
        /// first argument after it.
        /// </summary>
        private static int GetTimbers(TypedValue[] args, List<Timber> timbers)
        {
            List<ObjectId> ids = new List<ObjectId>();
            int next = 1;
            if (args[0].TypeCode == (short)LispDataType.ObjectId)
            {
                ids.Add((ObjectId)args[0].Value);
            }
            else if (args[0].TypeCode == (short)LispDataType.SelectionSet)
            {
                ids.AddRange(((SelectionSet)args[0].Value).GetObjectIds());
            }
            else if (args[0].TypeCode == (short)LispDataType.ListBegin)
            {
                for (next = 1; next < args.Length && args[next].TypeCode != (short)LispDataType.ListEnd; next++)
                {
                    if (args[next].TypeCode == (short)LispDataType.ObjectId)
                        ids.Add((ObjectId)args[next].Value);
                }
                next++;
            }

            foreach (ObjectId id in ids)
            {
                if (Timber.IsTimber(id))
                    timbers.Add(Timber.GetTimber(id));
            }
            return next;
        }
    }
}
