/*
 * Wraps a Revit TaskDialog behind the ITaskDialog interface, translating the program's own enums
 * for results, common buttons and command-link ids into Revit's enums one named value at a time.
 * The text properties pass straight through to the wrapped dialog. A caller sets the text,
 * buttons, default button and command links, then calls Show, which maps Revit's answer back into
 * RvtTaskDialogResult. The constructor is internal, so code outside this assembly gets instances
 * through RvtTaskDialogFactory.
 */
using IPropertyWizard;
namespace PWRevit;

public class RvtTaskDialog : ITaskDialog
{
    /// <summary>
    /// The single Revit dialog that every member reads or writes; it is created in the constructor
    /// and never replaced.
    /// </summary>
    private readonly Autodesk.Revit.UI.TaskDialog _dialog;

    /// <summary>
    /// Internal so that code outside the assembly cannot build one directly;
    /// RvtTaskDialogFactory.NewTaskDialog calls this, and the title is fixed from then on.
    /// </summary>
    internal RvtTaskDialog(string title)
    {
        _dialog = new Autodesk.Revit.UI.TaskDialog(title);
    }
    public string MainInstruction
    {
        get { return _dialog.MainInstruction; }
        set { _dialog.MainInstruction = value; }
    }

    public string MainContent
    {
        get { return _dialog.MainContent; }
        set { _dialog.MainContent = value; }
    }

    public string FooterText
    {
        get { return _dialog.FooterText; }
        set { _dialog.FooterText = value; }
    }

    /// <summary>
    /// Write-only.
    /// </summary>
    public RvtTaskDialogResult DefaultButton
    {
        set
        {
            // Each case copies the Revit value of the same name. A value that matches none of the
            // cases changes nothing, so the previously set default button stays in place.
            switch (value)
            {
                case RvtTaskDialogResult.Ok:
                    _dialog.DefaultButton = Autodesk.Revit.UI.TaskDialogResult.Ok;
                    break;
                case RvtTaskDialogResult.Yes:
                    _dialog.DefaultButton = Autodesk.Revit.UI.TaskDialogResult.Yes;
                    break;
                case RvtTaskDialogResult.No:
                    _dialog.DefaultButton = Autodesk.Revit.UI.TaskDialogResult.No;
                    break;
                case RvtTaskDialogResult.Retry:
                    _dialog.DefaultButton = Autodesk.Revit.UI.TaskDialogResult.Retry;
                    break;
                case RvtTaskDialogResult.Cancel:
                    _dialog.DefaultButton = Autodesk.Revit.UI.TaskDialogResult.Cancel;
                    break;
                case RvtTaskDialogResult.Close:
                    _dialog.DefaultButton = Autodesk.Revit.UI.TaskDialogResult.Close;
                    break;
                case RvtTaskDialogResult.CommandLink1:
                    _dialog.DefaultButton = Autodesk.Revit.UI.TaskDialogResult.CommandLink1;
                    break;
                case RvtTaskDialogResult.CommandLink2:
                    _dialog.DefaultButton = Autodesk.Revit.UI.TaskDialogResult.CommandLink2;
                    break;
                case RvtTaskDialogResult.CommandLink3:
                    _dialog.DefaultButton = Autodesk.Revit.UI.TaskDialogResult.CommandLink3;
                    break;
                case RvtTaskDialogResult.CommandLink4:
                    _dialog.DefaultButton = Autodesk.Revit.UI.TaskDialogResult.CommandLink4;
                    break;
            }
        }
    }

    /// <summary>
    /// Write-only; each button flag in the value is mapped, so buttons combine.
    /// </summary>
    public RvtTaskDialogCommonButtons CommonButtons
    {
        set
        {
            // Clearing first makes the setter replace earlier buttons instead of adding to them;
            // for example, setting Yes|No and then Ok leaves only Ok on the dialog.
            _dialog.CommonButtons = Autodesk.Revit.UI.TaskDialogCommonButtons.None;
            // Enum.GetValues lists every defined member, and HasFlag keeps each member whose bits
            // are all present in value; for Yes|No that gives the Yes and No members, and each is
            // ORed into Revit's flags below.
            foreach (RvtTaskDialogCommonButtons button in Enum.GetValues<RvtTaskDialogCommonButtons>().Where(b => value.HasFlag(b)))
            {
                switch (button)
                {
                    case RvtTaskDialogCommonButtons.None:
                        _dialog.CommonButtons |= Autodesk.Revit.UI.TaskDialogCommonButtons.None;
                        break;
                    case RvtTaskDialogCommonButtons.Ok:
                        _dialog.CommonButtons |= Autodesk.Revit.UI.TaskDialogCommonButtons.Ok;
                        break;
                    case RvtTaskDialogCommonButtons.Yes:
                        _dialog.CommonButtons |= Autodesk.Revit.UI.TaskDialogCommonButtons.Yes;
                        break;
                    case RvtTaskDialogCommonButtons.No:
                        _dialog.CommonButtons |= Autodesk.Revit.UI.TaskDialogCommonButtons.No;
                        break;
                    case RvtTaskDialogCommonButtons.Retry:
                        _dialog.CommonButtons |= Autodesk.Revit.UI.TaskDialogCommonButtons.Retry;
                        break;
                    case RvtTaskDialogCommonButtons.Cancel:
                        _dialog.CommonButtons |= Autodesk.Revit.UI.TaskDialogCommonButtons.Cancel;
                        break;
                    case RvtTaskDialogCommonButtons.Close:
                        _dialog.CommonButtons |= Autodesk.Revit.UI.TaskDialogCommonButtons.Close;
                        break;
                }
            }
        }
    }

    public void AddCommandLink(RvtTaskDialogCommandLinkId id, string mainContent)
    {
        // Starts at CommandLink1, so an id outside the four cases falls back to the first link
        // instead of leaving the variable unassigned.
        Autodesk.Revit.UI.TaskDialogCommandLinkId commandLinkId = Autodesk.Revit.UI.TaskDialogCommandLinkId.CommandLink1;
        switch (id)
        {
            case RvtTaskDialogCommandLinkId.CommandLink1:
                commandLinkId = Autodesk.Revit.UI.TaskDialogCommandLinkId.CommandLink1;
                break;
            case RvtTaskDialogCommandLinkId.CommandLink2:
                commandLinkId = Autodesk.Revit.UI.TaskDialogCommandLinkId.CommandLink2;
                break;
            case RvtTaskDialogCommandLinkId.CommandLink3:
                commandLinkId = Autodesk.Revit.UI.TaskDialogCommandLinkId.CommandLink3;
                break;
            case RvtTaskDialogCommandLinkId.CommandLink4:
                commandLinkId = Autodesk.Revit.UI.TaskDialogCommandLinkId.CommandLink4;
                break;
        }
        // Reached for every id, so each call adds exactly one link.
        _dialog.AddCommandLink(commandLinkId, mainContent);
    }

    public RvtTaskDialogResult Show()
    {
        // Show returns the button the user chose, which is then translated name by name.
        Autodesk.Revit.UI.TaskDialogResult result = _dialog.Show();
        switch (result)
        {
            case Autodesk.Revit.UI.TaskDialogResult.Yes:
                return RvtTaskDialogResult.Yes;
            case Autodesk.Revit.UI.TaskDialogResult.No:
                return RvtTaskDialogResult.No;
            case Autodesk.Revit.UI.TaskDialogResult.Retry:
                return RvtTaskDialogResult.Retry;
            case Autodesk.Revit.UI.TaskDialogResult.Cancel:
                return RvtTaskDialogResult.Cancel;
            case Autodesk.Revit.UI.TaskDialogResult.Close:
                return RvtTaskDialogResult.Close;
            case Autodesk.Revit.UI.TaskDialogResult.Ok:
                return RvtTaskDialogResult.Ok;
            case Autodesk.Revit.UI.TaskDialogResult.CommandLink1:
                return RvtTaskDialogResult.CommandLink1;
            case Autodesk.Revit.UI.TaskDialogResult.CommandLink2:
                return RvtTaskDialogResult.CommandLink2;
            case Autodesk.Revit.UI.TaskDialogResult.CommandLink3:
                return RvtTaskDialogResult.CommandLink3;
            case Autodesk.Revit.UI.TaskDialogResult.CommandLink4:
                return RvtTaskDialogResult.CommandLink4;
            // Any Revit result without a case here is reported as Close, so callers only ever see
            // the values listed above.
            default:
                return RvtTaskDialogResult.Close;
        }
    }
}
