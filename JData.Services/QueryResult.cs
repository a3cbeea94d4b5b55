/*
 * Holds one page of query rows with a Total that defaults to -1, and a set of query options whose
 * Take and Skip default to -1.
 */
using System;

namespace JData.Services
{
    public class QueryResult
    {
        public object[] Items;
        public int Total = -1;
    }
    public class QueryArgument
    {
        public Type EntityType;
        public string Select;
        public string Order;
        public string Where;
        public int Take;
        public int Skip;

        public QueryArgument()
        {
            EntityType = null;
            Select = null;
            Order = null;
            Where = null;
            Take = -1;
            Skip = -1;
        }
    }
}
