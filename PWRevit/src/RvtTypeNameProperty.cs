/*
 * Exposes a Revit element's Name as an IProperty value, reading the name fresh from the element on
 * each GetValue call.
 */
using Autodesk.Revit.DB;
using IPropertyWizard;
using Parser.Grammars;

namespace PWRevit;

internal partial class RvtTypeNameProperty : IProperty
{
    private readonly Element _element;
    internal RvtTypeNameProperty(Element element)
    {
        _element = element;
    }

    public Value GetValue()
    {
        return new Value(_element.Name);
    }
}
