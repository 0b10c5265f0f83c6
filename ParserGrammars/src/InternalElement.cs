using UnitsNet;
using UnitsNet.Units;

namespace Parser.Grammars
{
    /// <summary>
    /// Test element that answers a fixed set of dotted parameter paths and treats local and world
    /// coordinates as the same.
    /// </summary>
    internal class InternalElement : IElement
    {
        private IUnitFormatter _unitFormatter;
        public IUnitFormatter UnitFormatter
        {
            get
            {
                if (_unitFormatter == null)
                {
                    _unitFormatter = new DefaultUnitFormatter();
                }
                return _unitFormatter;
            }
        }

        /** returns the corresponding value for paramName. null if not found. **/
        public Value GetParameterValue(System.Collections.Generic.ICollection<string> paramName)
        {
            // Path parts are joined with dots, so the parts "west" and "weight" become the key
            // "west.weight".
            switch (string.Join(".", paramName))
            {
                case "west.wing":
                    return new Value($"{string.Join(".", paramName)}: ParameterValue");
                case "west.weight":
                    return new Value(new Mass(1.5, MassUnit.Kilopound));
                // Any unknown path returns null, as the doc comment above promises.
                default:
                    return null;
            }
        }

        /// <summary>
        /// The value's own properties are not looked at: the path is answered as a parameter path.
        /// </summary>
        public Value GetPropertyValue(Value value, System.Collections.Generic.ICollection<string> paramName)
        {
            return GetParameterValue(paramName);
        }

        /// <summary>
        /// Identity transform: the same instance is returned, not a copy.
        /// </summary>
        public Value LocalToWorld(Value value)
        {
            return value;
        }

        public Value WorldToLocal(Value value)
        {
            return value;
        }

    }
}
