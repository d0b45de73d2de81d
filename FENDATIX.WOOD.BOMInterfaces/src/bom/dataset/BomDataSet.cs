// The typed data set of a bill of materials: the tables and columns that the BOM creator
// writes and the viewer, the report and the drawings read, in the shape such data sets are
// generated in (typed tables and rows). Numeric columns default to 0, since the readers take
// them as values.
using System;
using System.Data;

namespace FENDATIX.WOOD.BOMInterfaces.bom.dataset
{
    public partial class BomDataSet : DataSet
    {
        /// <summary>
        /// Adds one instance of every typed table, nineteen in all, under the names each table
        /// gives itself. An accessor below whose table was not added here would return null instead
        /// of throwing.
        /// </summary>
        public BomDataSet()
        {
            // DataSetName becomes the root element name when WriteXml writes the set.
            DataSetName = "BomDataSet";
            // Tables are added in this order, which is the order the Tables collection lists them
            // in.
            Tables.Add(new AppDataDataTable());
            Tables.Add(new ProjectDataTable());
            Tables.Add(new GroupsDataTable());
            Tables.Add(new PanelDataTable());
            Tables.Add(new PanelStickerDataTable());
            Tables.Add(new TimberDataTable());
            Tables.Add(new TimberShapeDataTable());
            Tables.Add(new TimberShapeDimsDataTable());
            Tables.Add(new TimberHoleDataTable());
            Tables.Add(new TimberNCOperationsDataTable());
            Tables.Add(new PlateDataTable());
            Tables.Add(new PlateShapeDataTable());
            Tables.Add(new PlateHoleDataTable());
            Tables.Add(new PlateDimsDataTable());
            Tables.Add(new AccessoryDataTable());
            Tables.Add(new NailsDataTable());
            Tables.Add(new ScrewsDataTable());
            Tables.Add(new PlateIndexDataTable());
            Tables.Add(new TimberIndexDataTable());
        }

        /// <summary>
        /// Each accessor finds its table by the name passed to the table's base constructor and
        /// casts it; the two strings must stay equal, or the lookup gives null.
        /// </summary>
        public AppDataDataTable AppData { get { return (AppDataDataTable)Tables["AppData"]; } }
        public ProjectDataTable Project { get { return (ProjectDataTable)Tables["Project"]; } }
        public GroupsDataTable Groups { get { return (GroupsDataTable)Tables["Groups"]; } }
        public PanelDataTable Panel { get { return (PanelDataTable)Tables["Panel"]; } }
        public PanelStickerDataTable PanelSticker { get { return (PanelStickerDataTable)Tables["PanelSticker"]; } }
        public TimberDataTable Timber { get { return (TimberDataTable)Tables["Timber"]; } }
        public TimberShapeDataTable TimberShape { get { return (TimberShapeDataTable)Tables["TimberShape"]; } }
        public TimberShapeDimsDataTable TimberShapeDims { get { return (TimberShapeDimsDataTable)Tables["TimberShapeDims"]; } }
        public TimberHoleDataTable TimberHole { get { return (TimberHoleDataTable)Tables["TimberHole"]; } }
        public TimberNCOperationsDataTable TimberNCOperations { get { return (TimberNCOperationsDataTable)Tables["TimberNCOperations"]; } }
        public PlateDataTable Plate { get { return (PlateDataTable)Tables["Plate"]; } }
        public PlateShapeDataTable PlateShape { get { return (PlateShapeDataTable)Tables["PlateShape"]; } }
        public PlateHoleDataTable PlateHole { get { return (PlateHoleDataTable)Tables["PlateHole"]; } }
        public PlateDimsDataTable PlateDims { get { return (PlateDimsDataTable)Tables["PlateDims"]; } }
        public AccessoryDataTable Accessory { get { return (AccessoryDataTable)Tables["Accessory"]; } }
        public NailsDataTable Nails { get { return (NailsDataTable)Tables["Nails"]; } }
        public ScrewsDataTable Screws { get { return (ScrewsDataTable)Tables["Screws"]; } }
        public PlateIndexDataTable PlateIndex { get { return (PlateIndexDataTable)Tables["PlateIndex"]; } }
        public TimberIndexDataTable TimberIndex { get { return (TimberIndexDataTable)Tables["TimberIndex"]; } }

        /// <summary>A table of typed rows; its columns are given as name and type.</summary>
        public abstract class BomTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
        {
            /// <summary>
            /// columns is a flat list of name and type pairs. For "AppData", "BOMDataVersion",
            /// typeof(string) the loop runs once with i = 0 and adds one string column. A list with
            /// an odd count throws IndexOutOfRangeException at its last name, and a non-Type in a
            /// type slot throws InvalidCastException.
            /// </summary>
            protected BomTable(string name, params object[] columns)
            {
                // This is the name every accessor and every Get message uses; it must match the
                // string in the set's accessor.
                TableName = name;
                for (int i = 0; i < columns.Length; i += 2)
                {
                    var type = (Type)columns[i + 1];
                    // Columns.Add throws DuplicateNameException if a name repeats within one list.
                    DataColumn column = Columns.Add((string)columns[i], type);
                    // Convert.ChangeType turns the int 0 into the column's own type, so a double
                    // column defaults to 0.0, a short to (short)0, a uint to 0u and a bool to
                    // false. String and byte[] columns are not value types and keep DBNull.
                    if (type.IsValueType) column.DefaultValue = Convert.ChangeType(0, type);
                }
            }

            /// <summary>
            /// Casts the row at that position to the typed row; an index outside 0 to Rows.Count -
            /// 1 throws from Rows.
            /// </summary>
            public TRow this[int index] { get { return (TRow)Rows[index]; } }

            /// <summary>
            /// Tells the DataTable which row class its rows are.
            /// </summary>
            protected override Type GetRowType() { return typeof(TRow); }

            /// <summary>
            /// NewRow calls this to build each row. The row classes have only internal constructors
            /// taking a DataRowBuilder, so reflection with the NonPublic instance flag finds them.
            /// A row class lacking that constructor makes NewRow throw MissingMethodException.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return (DataRow)Activator.CreateInstance(typeof(TRow), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new object[] { builder }, null);
            }
        }

        /// <summary>
        /// Base of every typed row: setters write the column through the indexer, and getters read
        /// through Get, so an unset column fails with the column and table named.
        /// </summary>
        public abstract class BomRow : DataRow
        {
            /// <summary>
            /// Rows are built only by the table through NewRowFromBuilder, which supplies the
            /// builder.
            /// </summary>
            protected BomRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Unboxes the column to T, which must be the column's exact type: a short column read
            /// as Get&lt;int&gt; throws InvalidCastException. DBNull, the state of any string or
            /// byte[] column never set, throws StrongTypingException naming the column and table,
            /// as when Project.Company is read before it is set.
            /// </summary>
            protected T Get<T>(string column)
            {
                // The indexer looks the column up by name on each call; an unknown name throws
                // ArgumentException.
                object value = this[column];
                if (value == DBNull.Value)
                    throw new StrongTypingException("The value for column '" + column + "' in table '" + Table.TableName + "' is DBNull.", null);
                return (T)value;
            }
        }

        /// <summary>
        /// One string column, so BOMDataVersion starts as DBNull and its getter throws until a
        /// version is written.
        /// </summary>
        public class AppDataDataTable : BomTable<AppDataRow>
        {
            public AppDataDataTable() : base("AppData", "BOMDataVersion", typeof(string))
            {
            }

            /// <summary>
            /// The row comes from NewRowFromBuilder, so the cast holds; it stays detached, outside
            /// Rows, until AddAppDataRow.
            /// </summary>
            public AppDataRow NewAppDataRow() { return (AppDataRow)NewRow(); }

            /// <summary>
            /// Rows.Add attaches the row; a row already in this table or from another table makes
            /// Rows.Add throw.
            /// </summary>
            public void AddAppDataRow(AppDataRow row) { Rows.Add(row); }
        }

        public class AppDataRow : BomRow
        {
            /// <summary>
            /// Internal, so code outside this assembly gets rows only through NewAppDataRow.
            /// </summary>
            internal AppDataRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// The setter writes straight into the column, and a row that is not yet added still
            /// takes the value.
            /// </summary>
            public string BOMDataVersion { get { return Get<string>("BOMDataVersion"); } set { this["BOMDataVersion"] = value; } }
        }

        public class ProjectDataTable : BomTable<ProjectRow>
        {
            /// <summary>
            /// All seventeen columns are strings, so none has a default, and each getter throws
            /// StrongTypingException until its value is set.
            /// </summary>
            public ProjectDataTable() : base("Project", "Address1", typeof(string), "Address2", typeof(string), "Company", typeof(string), "CompanySr", typeof(string), "Company1", typeof(string), "Company2", typeof(string), "Email", typeof(string), "Fax", typeof(string), "ProjectName", typeof(string), "Status", typeof(string), "Tel", typeof(string), "ProjectNumber", typeof(string), "ContactPerson", typeof(string), "AppVersion", typeof(string), "OrderNumber", typeof(string), "LogoPrefix", typeof(string), "Building", typeof(string))
            {
            }

            /// <summary>
            /// Like the other New…Row methods, the row is detached and its columns hold their
            /// defaults until it is added.
            /// </summary>
            public ProjectRow NewProjectRow() { return (ProjectRow)NewRow(); }

            /// <summary>
            /// Adds the detached row to Project; a row made by another table's method throws, since
            /// it belongs to that table.
            /// </summary>
            public void AddProjectRow(ProjectRow row) { Rows.Add(row); }
        }

        public class ProjectRow : BomRow
        {
            internal ProjectRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Like every property here, the getter goes through Get and the setter through the
            /// indexer, and the property name and column name are the same string.
            /// </summary>
            public string Address1 { get { return Get<string>("Address1"); } set { this["Address1"] = value; } }
            public string Address2 { get { return Get<string>("Address2"); } set { this["Address2"] = value; } }
            public string Company { get { return Get<string>("Company"); } set { this["Company"] = value; } }
            public string CompanySr { get { return Get<string>("CompanySr"); } set { this["CompanySr"] = value; } }
            public string Company1 { get { return Get<string>("Company1"); } set { this["Company1"] = value; } }
            public string Company2 { get { return Get<string>("Company2"); } set { this["Company2"] = value; } }
            public string Email { get { return Get<string>("Email"); } set { this["Email"] = value; } }
            public string Fax { get { return Get<string>("Fax"); } set { this["Fax"] = value; } }
            public string ProjectName { get { return Get<string>("ProjectName"); } set { this["ProjectName"] = value; } }
            public string Status { get { return Get<string>("Status"); } set { this["Status"] = value; } }
            public string Tel { get { return Get<string>("Tel"); } set { this["Tel"] = value; } }
            public string ProjectNumber { get { return Get<string>("ProjectNumber"); } set { this["ProjectNumber"] = value; } }
            public string ContactPerson { get { return Get<string>("ContactPerson"); } set { this["ContactPerson"] = value; } }
            public string AppVersion { get { return Get<string>("AppVersion"); } set { this["AppVersion"] = value; } }
            public string OrderNumber { get { return Get<string>("OrderNumber"); } set { this["OrderNumber"] = value; } }
            public string LogoPrefix { get { return Get<string>("LogoPrefix"); } set { this["LogoPrefix"] = value; } }
            public string Building { get { return Get<string>("Building"); } set { this["Building"] = value; } }
        }

        public class GroupsDataTable : BomTable<GroupsRow>
        {
            /// <summary>
            /// IsSeparDeliv is the one value column and starts at (short)0, while GroupName and
            /// both notes start as DBNull.
            /// </summary>
            public GroupsDataTable() : base("Groups", "GroupName", typeof(string), "Note1", typeof(string), "Note2", typeof(string), "IsSeparDeliv", typeof(short))
            {
            }

            public GroupsRow NewGroupsRow() { return (GroupsRow)NewRow(); }

            public void AddGroupsRow(GroupsRow row) { Rows.Add(row); }
        }

        public class GroupsRow : BomRow
        {
            internal GroupsRow(DataRowBuilder builder) : base(builder) { }

            public string GroupName { get { return Get<string>("GroupName"); } set { this["GroupName"] = value; } }
            public string Note1 { get { return Get<string>("Note1"); } set { this["Note1"] = value; } }
            public string Note2 { get { return Get<string>("Note2"); } set { this["Note2"] = value; } }
            /// <summary>
            /// Short, matching the column, so Get&lt;short&gt; unboxes it; the Panel table keeps an
            /// IsSeparDeliv of the same type.
            /// </summary>
            public short IsSeparDeliv { get { return Get<short>("IsSeparDeliv"); } set { this["IsSeparDeliv"] = value; } }
        }

        public class PanelDataTable : BomTable<PanelRow>
        {
            /// <summary>
            /// Nineteen columns. Copies, IsRect and IsSeparDeliv are short, and the three areas,
            /// HeatTC, FireResist and IsolationThickness are double, all starting at zero; the ten
            /// strings start as DBNull.
            /// </summary>
            public PanelDataTable() : base("Panel", "PanelID", typeof(string), "Name", typeof(string), "GroupName", typeof(string), "Copies", typeof(short), "AreaBrutto", typeof(double), "AreaNetto", typeof(double), "AreaHoles", typeof(double), "IsRect", typeof(short), "HeatTC", typeof(double), "FireResist", typeof(double), "CertName", typeof(string), "BuildObject", typeof(string), "BuildLayer", typeof(string), "Ovvors", typeof(string), "IsSeparDeliv", typeof(short), "IsolationMaterial", typeof(string), "IsolationThickness", typeof(double), "FoilVaporOpen", typeof(string), "FoilVaporBarrier", typeof(string))
            {
            }

            /// <summary>
            /// The new row's numbers already read 0, but its strings throw until they are set.
            /// </summary>
            public PanelRow NewPanelRow() { return (PanelRow)NewRow(); }

            public void AddPanelRow(PanelRow row) { Rows.Add(row); }
        }

        public class PanelRow : BomRow
        {
            internal PanelRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// PanelID is also a column of the sticker, timber, plate, accessory, nail and screw
            /// tables. No DataRelation is declared, so the rows of a panel are matched by comparing
            /// these strings.
            /// </summary>
            public string PanelID { get { return Get<string>("PanelID"); } set { this["PanelID"] = value; } }
            public string Name { get { return Get<string>("Name"); } set { this["Name"] = value; } }
            public string GroupName { get { return Get<string>("GroupName"); } set { this["GroupName"] = value; } }
            /// <summary>
            /// Short here, while Timber and Plate keep Copies as int, so a value moved between them
            /// needs a cast, such as (short)12 for a panel.
            /// </summary>
            public short Copies { get { return Get<short>("Copies"); } set { this["Copies"] = value; } }
            public double AreaBrutto { get { return Get<double>("AreaBrutto"); } set { this["AreaBrutto"] = value; } }
            public double AreaNetto { get { return Get<double>("AreaNetto"); } set { this["AreaNetto"] = value; } }
            public double AreaHoles { get { return Get<double>("AreaHoles"); } set { this["AreaHoles"] = value; } }
            public short IsRect { get { return Get<short>("IsRect"); } set { this["IsRect"] = value; } }
            public double HeatTC { get { return Get<double>("HeatTC"); } set { this["HeatTC"] = value; } }
            public double FireResist { get { return Get<double>("FireResist"); } set { this["FireResist"] = value; } }
            public string CertName { get { return Get<string>("CertName"); } set { this["CertName"] = value; } }
            public string BuildObject { get { return Get<string>("BuildObject"); } set { this["BuildObject"] = value; } }
            public string BuildLayer { get { return Get<string>("BuildLayer"); } set { this["BuildLayer"] = value; } }
            public string Ovvors { get { return Get<string>("Ovvors"); } set { this["Ovvors"] = value; } }
            public short IsSeparDeliv { get { return Get<short>("IsSeparDeliv"); } set { this["IsSeparDeliv"] = value; } }
            public string IsolationMaterial { get { return Get<string>("IsolationMaterial"); } set { this["IsolationMaterial"] = value; } }
            public double IsolationThickness { get { return Get<double>("IsolationThickness"); } set { this["IsolationThickness"] = value; } }
            public string FoilVaporOpen { get { return Get<string>("FoilVaporOpen"); } set { this["FoilVaporOpen"] = value; } }
            public string FoilVaporBarrier { get { return Get<string>("FoilVaporBarrier"); } set { this["FoilVaporBarrier"] = value; } }
        }

        public class PanelStickerDataTable : BomTable<PanelStickerRow>
        {
            /// <summary>
            /// Both columns are strings, so a new sticker row throws on either getter until both
            /// are set.
            /// </summary>
            public PanelStickerDataTable() : base("PanelSticker", "PanelID", typeof(string), "StickerID", typeof(string))
            {
            }

            public PanelStickerRow NewPanelStickerRow() { return (PanelStickerRow)NewRow(); }

            public void AddPanelStickerRow(PanelStickerRow row) { Rows.Add(row); }
        }

        public class PanelStickerRow : BomRow
        {
            internal PanelStickerRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Neither column is unique, so one panel may have many sticker rows and the same pair
            /// may repeat.
            /// </summary>
            public string PanelID { get { return Get<string>("PanelID"); } set { this["PanelID"] = value; } }
            public string StickerID { get { return Get<string>("StickerID"); } set { this["StickerID"] = value; } }
        }

        public class TimberDataTable : BomTable<TimberRow>
        {
            /// <summary>
            /// Copies, ReflDx and TimlDx are int and every other number is double, all starting at
            /// zero; every string column starts as DBNull.
            /// </summary>
            public TimberDataTable() : base("Timber", "TimberId", typeof(string), "PanelID", typeof(string), "PanelName", typeof(string), "Angle", typeof(double), "ArtNr", typeof(string), "ArtNrERP", typeof(string), "Note", typeof(string), "B", typeof(double), "H", typeof(double), "Section", typeof(string), "Code", typeof(string), "Copies", typeof(int), "Length", typeof(double), "Rotation", typeof(double), "X", typeof(double), "Y", typeof(double), "Z", typeof(double), "SL_A", typeof(double), "SL_Alfa", typeof(double), "SL_B", typeof(double), "SL_Beta", typeof(double), "SL_C", typeof(double), "SL_D", typeof(double), "SR_A", typeof(double), "SR_Alfa", typeof(double), "SR_B", typeof(double), "SR_Beta", typeof(double), "SR_C", typeof(double), "SR_D", typeof(double), "TL_A", typeof(double), "TL_Alfa", typeof(double), "TL_B", typeof(double), "TL_Beta", typeof(double), "TL_C", typeof(double), "TL_D", typeof(double), "TR_A", typeof(double), "TR_Alfa", typeof(double), "TR_B", typeof(double), "TR_Beta", typeof(double), "TR_C", typeof(double), "TR_D", typeof(double), "SL_EndCode", typeof(string), "SR_EndCode", typeof(string), "TL_EndCode", typeof(string), "TR_EndCode", typeof(string), "Shape", typeof(string), "CSPointStr", typeof(string), "TopPointStr", typeof(string), "SidePointStr", typeof(string), "HolesStr", typeof(string), "ReflDx", typeof(int), "TimlDx", typeof(int))
            {
            }

            /// <summary>
            /// A new timber row holds zeros in all its numeric columns, so only its string columns
            /// must be set before they are read.
            /// </summary>
            public TimberRow NewTimberRow() { return (TimberRow)NewRow(); }

            /// <summary>
            /// Attaches the row; duplicate TimberId values are accepted, since no key or unique
            /// constraint is declared.
            /// </summary>
            public void AddTimberRow(TimberRow row) { Rows.Add(row); }
        }

        public class TimberRow : BomRow
        {
            internal TimberRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// TimberId is also the column of the shape, hole and NC-operation tables, while
            /// TimberShapeDims names it TimberID; code that reads these tables by column name must
            /// use each table's own spelling.
            /// </summary>
            public string TimberId { get { return Get<string>("TimberId"); } set { this["TimberId"] = value; } }
            public string PanelID { get { return Get<string>("PanelID"); } set { this["PanelID"] = value; } }
            public string PanelName { get { return Get<string>("PanelName"); } set { this["PanelName"] = value; } }
            /// <summary>
            /// Angle, like all the double columns, reads 0.0 on a row where it was never set, so an
            /// unset angle cannot be told apart from a real zero.
            /// </summary>
            public double Angle { get { return Get<double>("Angle"); } set { this["Angle"] = value; } }
            public string ArtNr { get { return Get<string>("ArtNr"); } set { this["ArtNr"] = value; } }
            public string ArtNrERP { get { return Get<string>("ArtNrERP"); } set { this["ArtNrERP"] = value; } }
            public string Note { get { return Get<string>("Note"); } set { this["Note"] = value; } }
            /// <summary>
            /// B and H are doubles here as in Plate; the Section string is stored alongside them
            /// and is not derived from them.
            /// </summary>
            public double B { get { return Get<double>("B"); } set { this["B"] = value; } }
            public double H { get { return Get<double>("H"); } set { this["H"] = value; } }
            public string Section { get { return Get<string>("Section"); } set { this["Section"] = value; } }
            public string Code { get { return Get<string>("Code"); } set { this["Code"] = value; } }
            /// <summary>
            /// Int here, while the Panel table keeps Copies as short.
            /// </summary>
            public int Copies { get { return Get<int>("Copies"); } set { this["Copies"] = value; } }
            public double Length { get { return Get<double>("Length"); } set { this["Length"] = value; } }
            public double Rotation { get { return Get<double>("Rotation"); } set { this["Rotation"] = value; } }
            public double X { get { return Get<double>("X"); } set { this["X"] = value; } }
            public double Y { get { return Get<double>("Y"); } set { this["Y"] = value; } }
            public double Z { get { return Get<double>("Z"); } set { this["Z"] = value; } }
            /// <summary>
            /// The SL, SR, TL and TR groups each have the same six columns A, Alfa, B, Beta, C and
            /// D, and each group has its own …_EndCode string further down.
            /// </summary>
            public double SL_A { get { return Get<double>("SL_A"); } set { this["SL_A"] = value; } }
            public double SL_Alfa { get { return Get<double>("SL_Alfa"); } set { this["SL_Alfa"] = value; } }
            public double SL_B { get { return Get<double>("SL_B"); } set { this["SL_B"] = value; } }
            public double SL_Beta { get { return Get<double>("SL_Beta"); } set { this["SL_Beta"] = value; } }
            public double SL_C { get { return Get<double>("SL_C"); } set { this["SL_C"] = value; } }
            public double SL_D { get { return Get<double>("SL_D"); } set { this["SL_D"] = value; } }
            public double SR_A { get { return Get<double>("SR_A"); } set { this["SR_A"] = value; } }
            public double SR_Alfa { get { return Get<double>("SR_Alfa"); } set { this["SR_Alfa"] = value; } }
            public double SR_B { get { return Get<double>("SR_B"); } set { this["SR_B"] = value; } }
            public double SR_Beta { get { return Get<double>("SR_Beta"); } set { this["SR_Beta"] = value; } }
            public double SR_C { get { return Get<double>("SR_C"); } set { this["SR_C"] = value; } }
            public double SR_D { get { return Get<double>("SR_D"); } set { this["SR_D"] = value; } }
            public double TL_A { get { return Get<double>("TL_A"); } set { this["TL_A"] = value; } }
            public double TL_Alfa { get { return Get<double>("TL_Alfa"); } set { this["TL_Alfa"] = value; } }
            public double TL_B { get { return Get<double>("TL_B"); } set { this["TL_B"] = value; } }
            public double TL_Beta { get { return Get<double>("TL_Beta"); } set { this["TL_Beta"] = value; } }
            public double TL_C { get { return Get<double>("TL_C"); } set { this["TL_C"] = value; } }
            public double TL_D { get { return Get<double>("TL_D"); } set { this["TL_D"] = value; } }
            public double TR_A { get { return Get<double>("TR_A"); } set { this["TR_A"] = value; } }
            public double TR_Alfa { get { return Get<double>("TR_Alfa"); } set { this["TR_Alfa"] = value; } }
            public double TR_B { get { return Get<double>("TR_B"); } set { this["TR_B"] = value; } }
            public double TR_Beta { get { return Get<double>("TR_Beta"); } set { this["TR_Beta"] = value; } }
            public double TR_C { get { return Get<double>("TR_C"); } set { this["TR_C"] = value; } }
            public double TR_D { get { return Get<double>("TR_D"); } set { this["TR_D"] = value; } }
            /// <summary>
            /// Unlike the group's six numbers, the end codes are strings and throw until set.
            /// </summary>
            public string SL_EndCode { get { return Get<string>("SL_EndCode"); } set { this["SL_EndCode"] = value; } }
            public string SR_EndCode { get { return Get<string>("SR_EndCode"); } set { this["SR_EndCode"] = value; } }
            public string TL_EndCode { get { return Get<string>("TL_EndCode"); } set { this["TL_EndCode"] = value; } }
            public string TR_EndCode { get { return Get<string>("TR_EndCode"); } set { this["TR_EndCode"] = value; } }
            public string Shape { get { return Get<string>("Shape"); } set { this["Shape"] = value; } }
            /// <summary>
            /// The point and hole strings are stored as given; this table does not parse them.
            /// </summary>
            public string CSPointStr { get { return Get<string>("CSPointStr"); } set { this["CSPointStr"] = value; } }
            public string TopPointStr { get { return Get<string>("TopPointStr"); } set { this["TopPointStr"] = value; } }
            public string SidePointStr { get { return Get<string>("SidePointStr"); } set { this["SidePointStr"] = value; } }
            public string HolesStr { get { return Get<string>("HolesStr"); } set { this["HolesStr"] = value; } }
            /// <summary>
            /// ReflDx is an int, like the column of the same name in TimberIndex; no relation ties
            /// them, so matching is by value.
            /// </summary>
            public int ReflDx { get { return Get<int>("ReflDx"); } set { this["ReflDx"] = value; } }
            public int TimlDx { get { return Get<int>("TimlDx"); } set { this["TimlDx"] = value; } }
        }

        public class TimberShapeDataTable : BomTable<TimberShapeRow>
        {
            /// <summary>
            /// Rows belong to a timber through TimberId and to a side through SideRef. OrderNum,
            /// SideRef, X, Y and Angle all start at zero, so every unset number reads 0.
            /// </summary>
            public TimberShapeDataTable() : base("TimberShape", "TimberId", typeof(string), "SideRef", typeof(int), "OrderNum", typeof(int), "X", typeof(double), "Y", typeof(double), "Angle", typeof(double))
            {
            }

            public TimberShapeRow NewTimberShapeRow() { return (TimberShapeRow)NewRow(); }

            public void AddTimberShapeRow(TimberShapeRow row) { Rows.Add(row); }
        }

        public class TimberShapeRow : BomRow
        {
            internal TimberShapeRow(DataRowBuilder builder) : base(builder) { }

            public string TimberId { get { return Get<string>("TimberId"); } set { this["TimberId"] = value; } }
            public int SideRef { get { return Get<int>("SideRef"); } set { this["SideRef"] = value; } }
            /// <summary>
            /// OrderNum is stored as given; the table keeps rows in insertion order and does not
            /// sort by it.
            /// </summary>
            public int OrderNum { get { return Get<int>("OrderNum"); } set { this["OrderNum"] = value; } }
            public double X { get { return Get<double>("X"); } set { this["X"] = value; } }
            public double Y { get { return Get<double>("Y"); } set { this["Y"] = value; } }
            public double Angle { get { return Get<double>("Angle"); } set { this["Angle"] = value; } }
        }

        public class TimberShapeDimsDataTable : BomTable<TimberShapeDimsRow>
        {
            /// <summary>
            /// TimberID, with a capital D, ties the row to a timber; Side, SideRef and Value are
            /// int and start at 0.
            /// </summary>
            public TimberShapeDimsDataTable() : base("TimberShapeDims", "TimberID", typeof(string), "SideRef", typeof(int), "Side", typeof(int), "Value", typeof(int))
            {
            }

            public TimberShapeDimsRow NewTimberShapeDimsRow() { return (TimberShapeDimsRow)NewRow(); }

            public void AddTimberShapeDimsRow(TimberShapeDimsRow row) { Rows.Add(row); }
        }

        public class TimberShapeDimsRow : BomRow
        {
            internal TimberShapeDimsRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Spelt TimberID, so Get and the indexer here use that string, while the Timber
            /// table's column is TimberId.
            /// </summary>
            public string TimberID { get { return Get<string>("TimberID"); } set { this["TimberID"] = value; } }
            public int SideRef { get { return Get<int>("SideRef"); } set { this["SideRef"] = value; } }
            public int Side { get { return Get<int>("Side"); } set { this["Side"] = value; } }
            /// <summary>
            /// The typed setter takes an int, so a caller with a double must convert it first;
            /// (int)12.7 truncates to 12.
            /// </summary>
            public int Value { get { return Get<int>("Value"); } set { this["Value"] = value; } }
        }

        public class TimberHoleDataTable : BomTable<TimberHoleRow>
        {
            /// <summary>
            /// HoleN is uint, the one unsigned column, and defaults to 0u; SideRef and HoleOrder
            /// are int and X, Y and Radius double, all starting at zero.
            /// </summary>
            public TimberHoleDataTable() : base("TimberHole", "TimberId", typeof(string), "SideRef", typeof(int), "HoleN", typeof(uint), "HoleOrder", typeof(int), "X", typeof(double), "Y", typeof(double), "Radius", typeof(double))
            {
            }

            public TimberHoleRow NewTimberHoleRow() { return (TimberHoleRow)NewRow(); }

            public void AddTimberHoleRow(TimberHoleRow row) { Rows.Add(row); }
        }

        public class TimberHoleRow : BomRow
        {
            internal TimberHoleRow(DataRowBuilder builder) : base(builder) { }

            public string TimberId { get { return Get<string>("TimberId"); } set { this["TimberId"] = value; } }
            public int SideRef { get { return Get<int>("SideRef"); } set { this["SideRef"] = value; } }
            /// <summary>
            /// Read as uint here but as int in PlateHole, so code shared between the two hole
            /// tables needs a type per table.
            /// </summary>
            public uint HoleN { get { return Get<uint>("HoleN"); } set { this["HoleN"] = value; } }
            public int HoleOrder { get { return Get<int>("HoleOrder"); } set { this["HoleOrder"] = value; } }
            public double X { get { return Get<double>("X"); } set { this["X"] = value; } }
            public double Y { get { return Get<double>("Y"); } set { this["Y"] = value; } }
            /// <summary>
            /// Radius, like X and Y, is a double and reads 0.0 when unset.
            /// </summary>
            public double Radius { get { return Get<double>("Radius"); } set { this["Radius"] = value; } }
        }

        public class TimberNCOperationsDataTable : BomTable<TimberNCOperationsRow>
        {
            /// <summary>
            /// OpenLap is the one bool column and starts false. DrillDiam, Orientation and
            /// ReferenceSide are short, SideRef, OrderNum and OperationType are int, and the ten
            /// other numbers are double, all starting at zero.
            /// </summary>
            public TimberNCOperationsDataTable() : base("TimberNCOperations", "TimberId", typeof(string), "PlateID", typeof(string), "SideRef", typeof(int), "OrderNum", typeof(int), "OperationType", typeof(int), "X", typeof(double), "Y", typeof(double), "Angle", typeof(double), "Bevel", typeof(double), "TopAngle", typeof(double), "LengthX", typeof(double), "CrossMeasY", typeof(double), "CrossMeasZ", typeof(double), "DrillDiam", typeof(short), "Length", typeof(double), "Rotation", typeof(double), "OpenLap", typeof(bool), "Orientation", typeof(short), "ReferenceSide", typeof(short))
            {
            }

            /// <summary>
            /// A new operation row reads OpenLap as false and every number as 0 before anything is
            /// set.
            /// </summary>
            public TimberNCOperationsRow NewTimberNCOperationsRow() { return (TimberNCOperationsRow)NewRow(); }

            public void AddTimberNCOperationsRow(TimberNCOperationsRow row) { Rows.Add(row); }
        }

        public class TimberNCOperationsRow : BomRow
        {
            internal TimberNCOperationsRow(DataRowBuilder builder) : base(builder) { }

            public string TimberId { get { return Get<string>("TimberId"); } set { this["TimberId"] = value; } }
            /// <summary>
            /// A row names both a timber and a plate by string; either may be left unset, but its
            /// getter then throws.
            /// </summary>
            public string PlateID { get { return Get<string>("PlateID"); } set { this["PlateID"] = value; } }
            public int SideRef { get { return Get<int>("SideRef"); } set { this["SideRef"] = value; } }
            public int OrderNum { get { return Get<int>("OrderNum"); } set { this["OrderNum"] = value; } }
            public int OperationType { get { return Get<int>("OperationType"); } set { this["OperationType"] = value; } }
            public double X { get { return Get<double>("X"); } set { this["X"] = value; } }
            public double Y { get { return Get<double>("Y"); } set { this["Y"] = value; } }
            public double Angle { get { return Get<double>("Angle"); } set { this["Angle"] = value; } }
            public double Bevel { get { return Get<double>("Bevel"); } set { this["Bevel"] = value; } }
            public double TopAngle { get { return Get<double>("TopAngle"); } set { this["TopAngle"] = value; } }
            public double LengthX { get { return Get<double>("LengthX"); } set { this["LengthX"] = value; } }
            public double CrossMeasY { get { return Get<double>("CrossMeasY"); } set { this["CrossMeasY"] = value; } }
            public double CrossMeasZ { get { return Get<double>("CrossMeasZ"); } set { this["CrossMeasZ"] = value; } }
            /// <summary>
            /// Short, so a diameter set from an int needs a cast, such as (short)12.
            /// </summary>
            public short DrillDiam { get { return Get<short>("DrillDiam"); } set { this["DrillDiam"] = value; } }
            public double Length { get { return Get<double>("Length"); } set { this["Length"] = value; } }
            public double Rotation { get { return Get<double>("Rotation"); } set { this["Rotation"] = value; } }
            /// <summary>
            /// Bool, so an unset operation reads false rather than throwing.
            /// </summary>
            public bool OpenLap { get { return Get<bool>("OpenLap"); } set { this["OpenLap"] = value; } }
            public short Orientation { get { return Get<short>("Orientation"); } set { this["Orientation"] = value; } }
            public short ReferenceSide { get { return Get<short>("ReferenceSide"); } set { this["ReferenceSide"] = value; } }
        }

        public class PlateDataTable : BomTable<PlateRow>
        {
            /// <summary>
            /// Copies, IsRect, LayerOrd, NPoints and RefIDx are int and the other numbers double,
            /// all starting at zero. The length column is named Lenght, and readers by column name
            /// must use that name.
            /// </summary>
            public PlateDataTable() : base("Plate", "PlateID", typeof(string), "PanelID", typeof(string), "Angle", typeof(double), "ArtNr", typeof(string), "ArtNrERP", typeof(string), "Note", typeof(string), "Code", typeof(string), "B", typeof(double), "H", typeof(double), "Lenght", typeof(double), "Copies", typeof(int), "IsRect", typeof(int), "Layer", typeof(string), "LayerOrd", typeof(int), "AreaBrutto", typeof(double), "AreaNetto", typeof(double), "NPoints", typeof(int), "PointsStr", typeof(string), "HolesStr", typeof(string), "X", typeof(double), "Y", typeof(double), "Z", typeof(double), "RefIDx", typeof(int))
            {
            }

            public PlateRow NewPlateRow() { return (PlateRow)NewRow(); }

            public void AddPlateRow(PlateRow row) { Rows.Add(row); }
        }

        public class PlateRow : BomRow
        {
            internal PlateRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// PlateID is also the column of the shape, hole and dimension tables and of
            /// TimberNCOperations.
            /// </summary>
            public string PlateID { get { return Get<string>("PlateID"); } set { this["PlateID"] = value; } }
            public string PanelID { get { return Get<string>("PanelID"); } set { this["PanelID"] = value; } }
            public double Angle { get { return Get<double>("Angle"); } set { this["Angle"] = value; } }
            public string ArtNr { get { return Get<string>("ArtNr"); } set { this["ArtNr"] = value; } }
            public string ArtNrERP { get { return Get<string>("ArtNrERP"); } set { this["ArtNrERP"] = value; } }
            /// <summary>
            /// Note, like ArtNr and ArtNrERP, is a string that throws until set.
            /// </summary>
            public string Note { get { return Get<string>("Note"); } set { this["Note"] = value; } }
            public string Code { get { return Get<string>("Code"); } set { this["Code"] = value; } }
            public double B { get { return Get<double>("B"); } set { this["B"] = value; } }
            public double H { get { return Get<double>("H"); } set { this["H"] = value; } }
            /// <summary>
            /// Named as its column, Lenght; Get reads the column by this exact string.
            /// </summary>
            public double Lenght { get { return Get<double>("Lenght"); } set { this["Lenght"] = value; } }
            public int Copies { get { return Get<int>("Copies"); } set { this["Copies"] = value; } }
            /// <summary>
            /// Int here but short in the Panel table.
            /// </summary>
            public int IsRect { get { return Get<int>("IsRect"); } set { this["IsRect"] = value; } }
            public string Layer { get { return Get<string>("Layer"); } set { this["Layer"] = value; } }
            /// <summary>
            /// LayerOrd is an int beside the Layer string; nothing here keeps the two in step.
            /// </summary>
            public int LayerOrd { get { return Get<int>("LayerOrd"); } set { this["LayerOrd"] = value; } }
            public double AreaBrutto { get { return Get<double>("AreaBrutto"); } set { this["AreaBrutto"] = value; } }
            public double AreaNetto { get { return Get<double>("AreaNetto"); } set { this["AreaNetto"] = value; } }
            /// <summary>
            /// NPoints and PointsStr are set separately; nothing here derives one from the other.
            /// </summary>
            public int NPoints { get { return Get<int>("NPoints"); } set { this["NPoints"] = value; } }
            public string PointsStr { get { return Get<string>("PointsStr"); } set { this["PointsStr"] = value; } }
            public string HolesStr { get { return Get<string>("HolesStr"); } set { this["HolesStr"] = value; } }
            public double X { get { return Get<double>("X"); } set { this["X"] = value; } }
            public double Y { get { return Get<double>("Y"); } set { this["Y"] = value; } }
            public double Z { get { return Get<double>("Z"); } set { this["Z"] = value; } }
            /// <summary>
            /// PlateIndex has a RefIDx column of the same name and int type; no relation ties the
            /// two.
            /// </summary>
            public int RefIDx { get { return Get<int>("RefIDx"); } set { this["RefIDx"] = value; } }
        }

        public class PlateShapeDataTable : BomTable<PlateShapeRow>
        {
            /// <summary>
            /// ID is an int column numbered by the table, while PlateID ties the row to its plate.
            /// </summary>
            public PlateShapeDataTable() : base("PlateShape", "ID", typeof(int), "PlateID", typeof(string), "OrderNum", typeof(int), "X", typeof(double), "Y", typeof(double), "Angle", typeof(double))
            {
                // Removes the zero default that the base constructor gave this int column. An
                // AutoIncrement column must have no default value, so setting AutoIncrement first
                // would throw.
                Columns["ID"].DefaultValue = DBNull.Value;
                Columns["ID"].AutoIncrement = true;
                // With seed 1 and the default step of 1, the first row made by NewPlateShapeRow
                // gets ID 1, the next gets 2, and so on.
                Columns["ID"].AutoIncrementSeed = 1;
            }

            /// <summary>
            /// The next ID is assigned when the row is made, before AddPlateShapeRow adds it.
            /// </summary>
            public PlateShapeRow NewPlateShapeRow() { return (PlateShapeRow)NewRow(); }

            public void AddPlateShapeRow(PlateShapeRow row) { Rows.Add(row); }
        }

        public class PlateShapeRow : BomRow
        {
            internal PlateShapeRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Holds the number the table assigned; setting it by hand replaces that number.
            /// </summary>
            public int ID { get { return Get<int>("ID"); } set { this["ID"] = value; } }
            public string PlateID { get { return Get<string>("PlateID"); } set { this["PlateID"] = value; } }
            /// <summary>
            /// OrderNum is written by the caller; unlike ID, the table does not number it.
            /// </summary>
            public int OrderNum { get { return Get<int>("OrderNum"); } set { this["OrderNum"] = value; } }
            public double X { get { return Get<double>("X"); } set { this["X"] = value; } }
            public double Y { get { return Get<double>("Y"); } set { this["Y"] = value; } }
            /// <summary>
            /// Angle reads 0.0 on a row where it was never set.
            /// </summary>
            public double Angle { get { return Get<double>("Angle"); } set { this["Angle"] = value; } }
        }

        public class PlateHoleDataTable : BomTable<PlateHoleRow>
        {
            /// <summary>
            /// HoleN is int here, unlike TimberHole's uint; HoleN, HoleOrder and the coordinates
            /// start at zero.
            /// </summary>
            public PlateHoleDataTable() : base("PlateHole", "PlateID", typeof(string), "HoleN", typeof(int), "HoleOrder", typeof(int), "X", typeof(double), "Y", typeof(double), "Radius", typeof(double))
            {
            }

            public PlateHoleRow NewPlateHoleRow() { return (PlateHoleRow)NewRow(); }

            public void AddPlateHoleRow(PlateHoleRow row) { Rows.Add(row); }
        }

        public class PlateHoleRow : BomRow
        {
            internal PlateHoleRow(DataRowBuilder builder) : base(builder) { }

            public string PlateID { get { return Get<string>("PlateID"); } set { this["PlateID"] = value; } }
            /// <summary>
            /// Int here, uint in TimberHole.
            /// </summary>
            public int HoleN { get { return Get<int>("HoleN"); } set { this["HoleN"] = value; } }
            public int HoleOrder { get { return Get<int>("HoleOrder"); } set { this["HoleOrder"] = value; } }
            public double X { get { return Get<double>("X"); } set { this["X"] = value; } }
            public double Y { get { return Get<double>("Y"); } set { this["Y"] = value; } }
            public double Radius { get { return Get<double>("Radius"); } set { this["Radius"] = value; } }
        }

        public class PlateDimsDataTable : BomTable<PlateDimsRow>
        {
            /// <summary>
            /// The same Side and Value int pair as TimberShapeDims, tied to a plate by PlateID and
            /// without a SideRef.
            /// </summary>
            public PlateDimsDataTable() : base("PlateDims", "PlateID", typeof(string), "Side", typeof(int), "Value", typeof(int))
            {
            }

            public PlateDimsRow NewPlateDimsRow() { return (PlateDimsRow)NewRow(); }

            public void AddPlateDimsRow(PlateDimsRow row) { Rows.Add(row); }
        }

        public class PlateDimsRow : BomRow
        {
            internal PlateDimsRow(DataRowBuilder builder) : base(builder) { }

            public string PlateID { get { return Get<string>("PlateID"); } set { this["PlateID"] = value; } }
            public int Side { get { return Get<int>("Side"); } set { this["Side"] = value; } }
            /// <summary>
            /// An int, so a dimension held as a double is cut to whole units by the caller's cast.
            /// </summary>
            public int Value { get { return Get<int>("Value"); } set { this["Value"] = value; } }
        }

        public class AccessoryDataTable : BomTable<AccessoryRow>
        {
            /// <summary>
            /// ID is a string here, set by the writer, unlike PlateShape's numbered int ID; Length
            /// starts at 0.0.
            /// </summary>
            public AccessoryDataTable() : base("Accessory", "ID", typeof(string), "PanelID", typeof(string), "Name", typeof(string), "ArtNrERP", typeof(string), "Length", typeof(double))
            {
            }

            public AccessoryRow NewAccessoryRow() { return (AccessoryRow)NewRow(); }

            public void AddAccessoryRow(AccessoryRow row) { Rows.Add(row); }
        }

        public class AccessoryRow : BomRow
        {
            internal AccessoryRow(DataRowBuilder builder) : base(builder) { }

            public string ID { get { return Get<string>("ID"); } set { this["ID"] = value; } }
            public string PanelID { get { return Get<string>("PanelID"); } set { this["PanelID"] = value; } }
            public string Name { get { return Get<string>("Name"); } set { this["Name"] = value; } }
            public string ArtNrERP { get { return Get<string>("ArtNrERP"); } set { this["ArtNrERP"] = value; } }
            /// <summary>
            /// A double starting at 0.0, the only numeric column of this table.
            /// </summary>
            public double Length { get { return Get<double>("Length"); } set { this["Length"] = value; } }
        }

        public class NailsDataTable : BomTable<NailsRow>
        {
            /// <summary>
            /// X is double and the four short columns start at (short)0, so an unset row reads all
            /// four as 0.
            /// </summary>
            public NailsDataTable() : base("Nails", "PanelID", typeof(string), "X", typeof(double), "NailOnBottomSide", typeof(short), "NailOnTopSide", typeof(short), "SupportOnBottom", typeof(short), "SupportOnTop", typeof(short))
            {
            }

            public NailsRow NewNailsRow() { return (NailsRow)NewRow(); }

            public void AddNailsRow(NailsRow row) { Rows.Add(row); }
        }

        public class NailsRow : BomRow
        {
            internal NailsRow(DataRowBuilder builder) : base(builder) { }

            public string PanelID { get { return Get<string>("PanelID"); } set { this["PanelID"] = value; } }
            public double X { get { return Get<double>("X"); } set { this["X"] = value; } }
            public short NailOnBottomSide { get { return Get<short>("NailOnBottomSide"); } set { this["NailOnBottomSide"] = value; } }
            public short NailOnTopSide { get { return Get<short>("NailOnTopSide"); } set { this["NailOnTopSide"] = value; } }
            public short SupportOnBottom { get { return Get<short>("SupportOnBottom"); } set { this["SupportOnBottom"] = value; } }
            /// <summary>
            /// Short, matching its column, like the other three short columns of this table.
            /// </summary>
            public short SupportOnTop { get { return Get<short>("SupportOnTop"); } set { this["SupportOnTop"] = value; } }
        }

        public class ScrewsDataTable : BomTable<ScrewsRow>
        {
            /// <summary>
            /// Side, X and Y start at zero; only PanelID starts as DBNull.
            /// </summary>
            public ScrewsDataTable() : base("Screws", "PanelID", typeof(string), "Side", typeof(int), "X", typeof(double), "Y", typeof(double))
            {
            }

            public ScrewsRow NewScrewsRow() { return (ScrewsRow)NewRow(); }

            public void AddScrewsRow(ScrewsRow row) { Rows.Add(row); }
        }

        public class ScrewsRow : BomRow
        {
            internal ScrewsRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// PanelID ties the screw to a panel; it is the only string column here.
            /// </summary>
            public string PanelID { get { return Get<string>("PanelID"); } set { this["PanelID"] = value; } }
            /// <summary>
            /// Int, unlike the short columns of the Nails table.
            /// </summary>
            public int Side { get { return Get<int>("Side"); } set { this["Side"] = value; } }
            public double X { get { return Get<double>("X"); } set { this["X"] = value; } }
            public double Y { get { return Get<double>("Y"); } set { this["Y"] = value; } }
        }

        public class PlateIndexDataTable : BomTable<PlateIndexRow>
        {
            /// <summary>
            /// RefIDx starts at 0; Image is byte[], not a value type, so it has no default and
            /// starts as DBNull.
            /// </summary>
            public PlateIndexDataTable() : base("PlateIndex", "RefIDx", typeof(int), "Image", typeof(byte[]))
            {
            }

            /// <summary>
            /// Detached until one of the two AddPlateIndexRow methods adds it.
            /// </summary>
            public PlateIndexRow NewPlateIndexRow() { return (PlateIndexRow)NewRow(); }

            public void AddPlateIndexRow(PlateIndexRow row) { Rows.Add(row); }

            /// <summary>
            /// Makes, fills and adds a row in one call and returns it already attached. A null
            /// image is stored as DBNull, so the row is added but Image throws
            /// StrongTypingException until an image is set.
            /// </summary>
            public PlateIndexRow AddPlateIndexRow(int refIDx, byte[] image)
            {
                // Made through NewRow, so RefIDx starts at 0 before the argument overwrites it.
                PlateIndexRow row = NewPlateIndexRow();
                row["RefIDx"] = (object)refIDx ?? DBNull.Value;
                row["Image"] = (object)image ?? DBNull.Value;
                Rows.Add(row);
                return row;
            }
        }

        public class PlateIndexRow : BomRow
        {
            internal PlateIndexRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Same name and type as the RefIDx column of Plate rows; Timber rows use ReflDx, which
            /// is a different name.
            /// </summary>
            public int RefIDx { get { return Get<int>("RefIDx"); } set { this["RefIDx"] = value; } }
            public byte[] Image { get { return Get<byte[]>("Image"); } set { this["Image"] = value; } }
        }

        public class TimberIndexDataTable : BomTable<TimberIndexRow>
        {
            /// <summary>
            /// ReflDx is int and HasCS short, both starting at zero; the three image columns and
            /// EndCodes start as DBNull.
            /// </summary>
            public TimberIndexDataTable() : base("TimberIndex", "ReflDx", typeof(int), "TopImage", typeof(byte[]), "SideImage", typeof(byte[]), "CSImage", typeof(byte[]), "EndCodes", typeof(string), "HasCS", typeof(short))
            {
            }

            public TimberIndexRow NewTimberIndexRow() { return (TimberIndexRow)NewRow(); }

            public void AddTimberIndexRow(TimberIndexRow row) { Rows.Add(row); }

            /// <summary>
            /// Same one-call form: each argument given as null is stored as DBNull. For example, a
            /// null cSImage leaves CSImage unset while the other columns hold their values, and the
            /// row is returned attached.
            /// </summary>
            public TimberIndexRow AddTimberIndexRow(int reflDx, byte[] topImage, byte[] sideImage, byte[] cSImage, string endCodes, short hasCS)
            {
                // Made through NewRow, so ReflDx and HasCS read 0 and the rest DBNull until the
                // lines below overwrite them.
                TimberIndexRow row = NewTimberIndexRow();
                row["ReflDx"] = (object)reflDx ?? DBNull.Value;
                row["TopImage"] = (object)topImage ?? DBNull.Value;
                row["SideImage"] = (object)sideImage ?? DBNull.Value;
                row["CSImage"] = (object)cSImage ?? DBNull.Value;
                row["EndCodes"] = (object)endCodes ?? DBNull.Value;
                // hasCS is boxed as a short, the column's type, so the value is stored unchanged.
                row["HasCS"] = (object)hasCS ?? DBNull.Value;
                Rows.Add(row);
                return row;
            }
        }

        public class TimberIndexRow : BomRow
        {
            internal TimberIndexRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Same name and type as the ReflDx column of Timber rows.
            /// </summary>
            public int ReflDx { get { return Get<int>("ReflDx"); } set { this["ReflDx"] = value; } }
            /// <summary>
            /// Like every byte[] column, throws StrongTypingException when read before an image is
            /// stored.
            /// </summary>
            public byte[] TopImage { get { return Get<byte[]>("TopImage"); } set { this["TopImage"] = value; } }
            public byte[] SideImage { get { return Get<byte[]>("SideImage"); } set { this["SideImage"] = value; } }
            public byte[] CSImage { get { return Get<byte[]>("CSImage"); } set { this["CSImage"] = value; } }
            public string EndCodes { get { return Get<string>("EndCodes"); } set { this["EndCodes"] = value; } }
            /// <summary>
            /// Short, so assign it a short; Get&lt;short&gt; unboxes only that type.
            /// </summary>
            public short HasCS { get { return Get<short>("HasCS"); } set { this["HasCS"] = value; } }
        }
    }
}
