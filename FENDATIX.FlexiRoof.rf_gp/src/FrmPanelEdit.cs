/*
 * Edits one roof panel in the inherited dialog. Data hands the base dialog the PanelEdit held in
 * panel, and every IPanelEdit member forwards its get and set to that same object. Values the
 * caller sets before FillDialog are therefore the ones the dialog is filled from.
 */
using FENDATIX.FlexiRoof.rf_gp.Communication;
using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.rf_gp
{
    /// <summary>
    /// The roof panel editor (ShowRFGP): the panel's copies, name, position, frame, sides,
    /// corners and channels and plate direction, in a property grid.
    /// </summary>
    public class FrmPanelEdit : PropertyListDialog, IPanelEdit
    {
        /// <summary>
        /// Made once with the dialog and never replaced, so Data and the forwarding members always
        /// reach the same panel.
        /// </summary>
        private readonly PanelEdit panel = new PanelEdit();

        protected override object Data
        {
            get { return panel; }
        }

        /// <summary>
        /// Shows the members that SetDialog or the caller set.
        /// </summary>
        public void FillDialog()
        {
            // Only forwards to the inherited SetControls.
            SetControls();
        }

        public int copies { get { return panel.copies; } set { panel.copies = value; } }
        public int copies_mirr { get { return panel.copies_mirr; } set { panel.copies_mirr = value; } }
        public string name { get { return panel.name; } set { panel.name = value; } }
        public double X { get { return panel.X; } set { panel.X = value; } }
        public double Y { get { return panel.Y; } set { panel.Y = value; } }
        public IFrame frame { get { return panel.frame; } set { panel.frame = value; } }
        /// <summary>
        /// Reaches through frame, so it reads and writes the construction of whichever frame is set
        /// now; a null frame makes both get and set throw NullReferenceException.
        /// </summary>
        public IConstruction construction { get { return frame.construction; } set { frame.construction = value; } }
        public ISide left_side { get { return panel.left_side; } set { panel.left_side = value; } }
        public ISide right_side { get { return panel.right_side; } set { panel.right_side = value; } }
        public ISide top_edge { get { return panel.top_edge; } set { panel.top_edge = value; } }
        public ISide bottom_edge { get { return panel.bottom_edge; } set { panel.bottom_edge = value; } }
        public ISide left_corner { get { return panel.left_corner; } set { panel.left_corner = value; } }
        public ISide right_channel { get { return panel.right_channel; } set { panel.right_channel = value; } }
        public ISide left_channel { get { return panel.left_channel; } set { panel.left_channel = value; } }
        public ISide right_corner { get { return panel.right_corner; } set { panel.right_corner = value; } }
        public int plates_dir { get { return panel.plates_dir; } set { panel.plates_dir = value; } }
    }
}
