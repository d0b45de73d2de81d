using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.WH_WOOD_910
{
    /// <summary>
    /// The timber setup dialog (Show910): its body is UcTimberSetup, whose members the Lisp list
    /// names.
    /// </summary>
    public class FrmSetTimber : LispDialog, ISetTimber
    {
        private readonly UcTimberSetup timberSetup = new UcTimberSetup();

        public FrmSetTimber()
        {
            Text = "Timber";
            Body.Controls.Add(timberSetup);
            SetControl();
        }

        /// <summary>
        /// Fills the section, material and code lists from the common data of the installation.
        /// </summary>
        public void SetControl()
        {
            timberSetup.SetControl();
        }

        public string material { get { return timberSetup.material; } set { timberSetup.material = value; } }
        public string code { get { return timberSetup.code; } set { timberSetup.code = value; } }
        public int B { get { return timberSetup.B; } set { timberSetup.B = value; } }
        public int H { get { return timberSetup.H; } set { timberSetup.H = value; } }
        public string flat { get { return timberSetup.flat; } set { timberSetup.flat = value; } }
        public double proc { get { return timberSetup.proc; } set { timberSetup.proc = value; } }
        public int B_main { get { return timberSetup.B_main; } set { timberSetup.B_main = value; } }
        public int H_main { get { return timberSetup.H_main; } set { timberSetup.H_main = value; } }
        public string material_main { get { return timberSetup.material_main; } set { timberSetup.material_main = value; } }
        public string code_main { get { return timberSetup.code_main; } set { timberSetup.code_main = value; } }
    }

    /// <summary>
    /// The timber edit dialog (Show910et): the same dialog for one timber.
    /// </summary>
    public class FrmEditTimber : FrmSetTimber
    {
    }
}
