// Stand-in for the maker's data-access library `dal`, which is not published: the named
// arguments of one stored-procedure call, with the output values copied back after it.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace dal
{
    public class SpParameters
    {
        internal class Parameter
        {
            public string Name;
            public object Value;
            public bool Structured;
            public ParameterDirection Direction;
        }

        internal readonly List<Parameter> Items = new List<Parameter>();

        public SpParameters() { }

        public SpParameters(RdbmsType rdbmsType) { }

        public void Add(string ParamName, DbType DataType, object Value = null, ParameterDirection Direction = ParameterDirection.Input)
        {
            Items.Add(new Parameter { Name = ParamName, Value = Value, Direction = Direction });
        }

        public void AddSQL(string ParamName, SqlDbType DataType, object Value = null, ParameterDirection Direction = ParameterDirection.Input)
        {
            Items.Add(new Parameter { Name = ParamName, Value = Value, Direction = Direction, Structured = DataType == SqlDbType.Structured });
        }

        public object GetOutputParamValue(string name)
        {
            Parameter parameter = Find(name);
            return parameter == null ? null : parameter.Value;
        }

        internal Parameter Find(string name)
        {
            return Items.LastOrDefault(p => string.Equals(p.Name.Trim().TrimStart('@'), name.Trim().TrimStart('@'), StringComparison.OrdinalIgnoreCase));
        }
    }
}
