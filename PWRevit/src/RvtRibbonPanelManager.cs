/*
 * Adds PropertyWizard's push button to a ribbon panel at application startup, reusing a panel with
 * the fixed internal name if one already exists. The button launches the CommandShowWindow command
 * class from this same assembly and shows images taken from embedded resources. It also carries
 * contextual help pointing at a PDF path on the local disk. Failure to get the panel is logged and
 * skipped, while failure to add the button throws.
 */
using System;
using System.Reflection;

using Autodesk.Revit.UI;

using RallaRel;

using IPropertyWizard;

namespace PWRevit
{
  /// <summary>
  /// Builds the shared SOLNEREX ribbon panel and adds the PropertyWizard button to it.
  /// </summary>
  public class RvtRibbonPanelManager
  {
    /// <summary>
    /// This string is only the lookup key for the panel. The visible label is the separate Title
    /// set when the panel is created.
    /// </summary>
    private const string PanelName = "SOLNEREX_7f0f5ba4 - e644 - 4f37-b5b7-bbff0c91935b";

    public void CreateRibbon(UIControlledApplication uiCtrlApp, ILogger logger)
    {
      // A panel that could not be had was reported already, and gets no button.
      RibbonPanel ribbonPanel = this.GetOrCreateRibbonPanel(uiCtrlApp, logger);
      if (ribbonPanel != null)
      {
        AddRibbonButtons(ribbonPanel);
      }
    }

    private RibbonPanel GetOrCreateRibbonPanel(UIControlledApplication uiCtrlApp, ILogger logger)
    {
      try
      {
        // Scanning the existing panels first lets every add-in using this name end up on one
        // shared panel rather than each creating its own.
        foreach (RibbonPanel panel in uiCtrlApp.GetRibbonPanels())
        {
          if (panel.Name == PanelName)
          {
            return panel;
          }
        }
        RibbonPanel panelSOLNEREX = uiCtrlApp.CreateRibbonPanel(PanelName);
        // The title is set only on creation, so a panel found above keeps whatever title it
        // already has.
        panelSOLNEREX.Title = "SOLNEREX";
        return panelSOLNEREX;
      }
      catch (Exception ex)
      {
        logger.ReportException(ex);
        // On failure this returns null, and CreateRibbon then adds no button.
        return null;
      }
    }

    private static void AddRibbonButtons(RibbonPanel ribbonPanel)
    {
      string thisAssemblyPath = Assembly.GetExecutingAssembly().Location;

      string buttonName = "SOLNEREX_PW_cmdPWWindow";
      // The newline splits the label over two lines.
      string buttonText = "Property\nWizard";
      // The command class is located by this full name in thisAssemblyPath, so renaming that class
      // requires changing this string.
      string className = "PWRevit.CommandShowWindow";
      string toolTip = "Open PropertyWizard Window";
      System.Drawing.Bitmap largeImage = Properties.Resources.iconPropertyWizardSettings_32x32;
      System.Drawing.Bitmap image = Properties.Resources.iconPropertyWizardSettings_16x16;
      PushButton pushButton = AddRibbonButtonFromBitmaps(ribbonPanel,
                                                         thisAssemblyPath,
                                                         buttonName,
                                                         buttonText,
                                                         className,
                                                         toolTip,
                                                         largeImage,
                                                         image);

      // The help is declared as Url type but given a fixed local file path.
      ContextualHelp ctxHelp = new(ContextualHelpType.Url, @"C:\ProgramData\Autodesk\ApplicationPlugins\LorviRel_PropertyWizard.bundle\Contents\PropertyWizard_Help.pdf");

      pushButton.SetContextualHelp(ctxHelp);
    }

    private static PushButton AddRibbonButtonFromBitmaps(RibbonPanel ribbonPanel,
                                                         string thisAssemblyPath,
                                                         string buttonName,
                                                         string buttonText,
                                                         string className,
                                                         string toolTip,
                                                         System.Drawing.Bitmap largeImage,
                                                         System.Drawing.Bitmap image)
    {
      PushButtonData pushData = new(buttonName, buttonText, thisAssemblyPath, className);
      // Any AddItem result that is not a PushButton, including null, throws. AddRibbonButtons runs
      // outside GetOrCreateRibbonPanel's try, so this exception reaches CreateRibbon's caller.
      if (ribbonPanel.AddItem(pushData) is PushButton button)
      {
        button.ToolTip = toolTip;
        // Both bitmaps are converted by BitmapSourceConverter into the image type the ribbon
        // button properties take.
        button.LargeImage = BitmapSourceConverter.ConvertFromImage(largeImage);
        button.Image = BitmapSourceConverter.ConvertFromImage(image);
        return button;
      }
      else
      {
        throw new System.Exception("ribbonPanel.AddItem returned null");
      }
    }
  }
}
