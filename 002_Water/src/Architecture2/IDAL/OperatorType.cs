/*
 * Lists the comparison operators a query condition can use, from equality through LIKE, null tests
 * and IN lists.
 */
namespace Water.Architecture2.IDAL
{
    /// <summary>
    /// query condition operator
    /// </summary>
    public enum OperatorType
    {
        Equals,
        NotEquals,
        Lesser,
        LesserOrEauals,
        Greater,
        GreaterOrEquals,
        Like,
        NotLike,
        IsNull,
        IsNotNull,
        In,
        NotIn
    }
}
