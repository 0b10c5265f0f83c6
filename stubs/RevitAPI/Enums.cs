// Stand-in for the Revit API: enumerations. BuiltInCategory keeps Revit's numeric values, which
// PropertyWizard relies on; the lists hold only the members that the add-in, its tests, the example
// host or the stand-in itself name.
namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Walls = -2000011,
        OST_Windows = -2000014,
        OST_Doors = -2000023,
        OST_Floors = -2000032,
        OST_Furniture = -2000080,
        OST_GenericModel = -2000151,
        OST_Rooms = -2000160,
        OST_Levels = -2000240,
        OST_Assemblies = -2000267,
        OST_Views = -2000279,
        OST_TitleBlocks = -2000280,
        OST_DoorTags = -2000460,
        OST_ElectricalEquipment = -2001040,
        OST_Sheets = -2003100,
        OST_ProjectInformation = -2003101,
    }

    public enum BuiltInParameter
    {
        INVALID = -1,
        ELEM_TYPE_PARAM = -1002052,
        ALL_MODEL_MARK = -1001203,
        ALL_MODEL_INSTANCE_COMMENTS = -1010106,
        CURVE_ELEM_LENGTH = -1004005,
        SHEET_NUMBER = -1007401,
        PROJECT_AUTHOR = -1006327,
    }

    public enum StorageType
    {
        Integer,
        Double,
        String,
        ElementId
    }

    public enum CategoryType
    {
        Model,
        Annotation,
        Internal
    }

    public enum TransactionStatus
    {
        Uninitialized,
        Started,
        RolledBack,
        Committed,
        Error
    }

    public enum ChangePriority
    {
        FloorsRoofsStructuralWalls
    }

    public enum ModelUpdatesStatus
    {
        CurrentWithCentral,
        UpdatedInCentral,
        DeletedInCentral
    }

    public enum FailureSeverity
    {
        Warning
    }
}
