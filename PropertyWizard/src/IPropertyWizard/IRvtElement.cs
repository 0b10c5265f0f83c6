/*
 * One model element and the ways a formula reaches values: parameters by name, built-in or shared,
 * API properties of any object, global parameters, the type name, the type element and the project
 * info element. Id is an int, while EleId wraps a long. The sheet number has its own getter and
 * setter, and Values can be passed through LocalToWorld and WorldToLocal.
 */
using Parser.Grammars;

namespace IPropertyWizard
{
    /// <summary>
    /// One element of the model, and the ways a formula reaches its properties.
    /// </summary>
    public interface IRvtElement
    {
        int Id { get; }
        IRvtElementId EleId { get; }
        string UniqueId { get; }
        string CategoryName { get; }
        bool IsElementType { get; }
        bool IsNotInGroup { get; }
        string GetSheetNumber();
        void SetSheetNumber(string newNumber);
        Value LocalToWorld(Value value);
        Value WorldToLocal(Value value);
        IParameter GetFirstParameterByName(string parameterName);
        object GetElementAsObject();
        IRvtElement GetRevitElement(object obj);
        IRvtElement GetProjectInfo();
        IProperty GetAPIPropertyByName(object obj, string propertyName);
        IRvtGlobalParameter GetGlobalParameter(string parameterName);
        IParameter GetBuiltInParameter(string parameterName);
        IParameter GetSharedParameter(string parameterName);
        IRvtElement GetTypeElement();
        IProperty GetTypeName();
    }
}
