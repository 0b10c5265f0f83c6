/*
 * Checks for, switches on and creates the integer flag parameter that marks a Revit document as
 * PropertyWizard-enabled, stored on the Project Information element. IsPWSetUp and IsPWEnabled
 * only read that parameter. SwitchPWOn and CreatePWEnabledParameter change the document, so they
 * run inside a named transaction through the private Wrap helpers, which report exceptions to the
 * logger instead of throwing. Creating the parameter briefly points the application's shared
 * parameter file at one beside this assembly, then restores the previous path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;

using IPropertyWizard;

namespace PWRevit
{
  public class RvtPWEnabler : IPWEnabler
  {
    private readonly Document _dbDoc;
    private readonly ILogger _logger;

    internal RvtPWEnabler(Document doc, ILogger logger)
    {
      _dbDoc = doc;
      _logger = logger;
    }

    public bool IsPWSetUp()
    {
      return IsPWSetUp(out Parameter _);
    }

    public bool IsPWEnabled()
    {
      // Enabled means the parameter exists and holds 1. A parameter that is present but holds 0
      // counts as set up but not enabled.
      return this.IsPWSetUp(out Parameter p) && 1 == p.AsInteger();
    }

    public void SwitchPWOn()
    {
      this.WrapActionInTransaction(this.SwitchPWOnAction, "Switch PropertyWizard On");
    }

    public bool CreatePWEnabledParameter()
    {
      return this.WrapInTransaction(this.CreatePWEnabledParameterAction, "Create PW Enabled Parameter");
    }

    private bool IsPWSetUp(out Parameter p)
    {
      ProjectInfo info = _dbDoc.ProjectInformation;
      if (info != null)
      {
        p = this.GetParameterByName(info, "PropertyWizard Enabled");
        // The older name is tried only when the current name is absent.
        p ??= this.GetParameterByName(info, "PropertyMagic Enabled"); // temporary backwards compatibility
        return p != null;
      }
      p = null;
      return false;
    }

    private Parameter GetParameterByName(Autodesk.Revit.DB.Element ele, string parameterName)
    {
      try
      {
        // When several parameters share the name, the first one returned is used. When there is
        // none, null is returned.
        List<Parameter> parameters = [.. ele.GetParameters(parameterName)];
        return 0 < parameters.Count ? parameters[0] : null;
      }
      catch (Exception e)
      {
        _logger.ReportException(e);
        return null;
      }
    }

    private void SwitchPWOnAction()
    {
      if (IsPWSetUp(out Parameter p))
      {
        // If the parameter is absent, nothing is written, but the wrapping transaction is still
        // committed.
        p.Set(1);
      }
    }

    private void WrapActionInTransaction(Action action, string actionName)
    {
      try
      {
        WrapActionInTransaction(_dbDoc, action, actionName);
      }
      catch (Exception ex)
      {
        _logger.ReportException(ex);
      }
    }

    /// <summary>
    /// This overload is public and static, so other code can run an action in a transaction named
    /// with the "PropertyWizard: " prefix. Unlike the private overload, it lets exceptions reach
    /// the caller.
    /// </summary>
    public static void WrapActionInTransaction(Document dbDoc, Action action, string actionName)
    {
      using Transaction trans = new(dbDoc);
      if (TransactionStatus.Started == trans.Start($"PropertyWizard: {actionName}"))
      {
        action.Invoke();
      }
      TransactionStatus status = trans.Commit();
    }

    private bool WrapInTransaction(Func<bool> func, string actionName)
    {
      try
      {
        bool result = false;
        using Transaction trans = new(_dbDoc);
        if (TransactionStatus.Started == trans.Start($"PropertyWizard: {actionName}"))
        {
          result = func.Invoke();
        }
        TransactionStatus status = trans.Commit();
        // True is reported only when func returned true and the commit status is Committed. A
        // transaction that failed to start leaves result false.
        return TransactionStatus.Committed == status ? result : false;
      }
      catch (Exception ex)
      {
        _logger.ReportException(ex);
        return false;
      }
    }

    private bool CreatePWEnabledParameterAction()
    {
      CategorySet catSet = _dbDoc.Application.Create.NewCategorySet();
      Category projInfoCat = Category.GetCategory(_dbDoc, BuiltInCategory.OST_ProjectInformation);
      catSet.Insert(projInfoCat);
      // Binds an instance parameter to the Project Information category only, which is where
      // IsPWSetUp later looks for it.
      return CreatePWProjectParameter(false, catSet, true);
    }

    private bool CreatePWProjectParameter(bool visible, CategorySet cats, bool inst)
    {
      Autodesk.Revit.ApplicationServices.Application app = _dbDoc.Application;

      bool success = false;
      // This must run before OpenSharedParameterFile below. It swaps the application's path to
      // PropertyWizardParams.txt next to this DLL and hands back the old path for restoring.
      this.GetSharedParameterFile(out string oldSPFileName);
      try
      {
        // A missing file, group or definition all leave def null, so nothing is bound and false is
        // returned.
        Definition def = app.OpenSharedParameterFile()?.Groups["PropertyWizard"]?
                                                     .Definitions["PropertyWizard Enabled"];
        if (def != null)
        {
          Binding binding = inst ? app.Create.NewInstanceBinding(cats) : app.Create.NewTypeBinding(cats);
          success = InsertParamToMap(def, binding);
        }
      }
      finally
      {
        // Sits in finally so the previous shared parameter file path is restored even when opening
        // the file or binding throws.
        this.ResetSharedParameterFile(oldSPFileName);
      }
      return success;
    }

    private bool InsertParamToMap(Definition def, Binding binding)
    {
      // Places the parameter under the General group. The bool from Insert becomes the result of
      // the whole create.
      return _dbDoc.ParameterBindings.Insert(def, binding, GroupTypeId.General);
    }

    private void GetSharedParameterFile(out string oldSPFileName)
    {
      Autodesk.Revit.ApplicationServices.Application app = _dbDoc.Application;
      string dllPath = Assembly.GetExecutingAssembly().Location;

      oldSPFileName = app.SharedParametersFilename;
      string pwParamsPath = Path.Combine(Path.GetDirectoryName(dllPath), "PropertyWizardParams.txt");
      app.SharedParametersFilename = pwParamsPath;
    }

    private void ResetSharedParameterFile(string oldSPFileName)
    {
      _dbDoc.Application.SharedParametersFilename = oldSPFileName;
    }
  }
}
