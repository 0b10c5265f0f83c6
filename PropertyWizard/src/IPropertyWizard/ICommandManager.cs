namespace IPropertyWizard
{
    /// <summary>
    /// The ribbon commands; each returns false when it did not run through.
    /// </summary>
    public interface ICommandManager
    {
        bool ShowMainWindow(IRvtDbDoc dbDoc, IContext context);
        bool ShowRevitTestWindow(IRvtDbDoc dbDoc, IContext context);
        bool AddBadFormula(IRvtDbDoc dbDoc, IContext context);
        bool ShowElementFormulaMap(IRvtDbDoc dbDoc, IContext context);
    }
}
