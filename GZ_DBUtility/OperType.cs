/*
 * Lists the comparison kinds a query parameter can carry; values start at 1 and count up in
 * declaration order.
 */
using System;

namespace GZ_DBUtility
{
    [Serializable]
    public enum OperType
    {
        Equals = 1,
        NotEquals,
        Contains,
        GreaterThan,
        LessThan,
        NotContains,
        StartContains,
        EndContains,
        NotStartContains,
        NotEndContains,
        isNull,
        isNotNull,
        GreaterThanAndEquals,
        LessThanAndEquals
    }
}
