namespace Brarebex.EvdaDor.UI.Converter
{
    /// <summary>
    /// The condition that <see cref="EvaluateConditionConverter"/> checks. The ReturnTrueIf members give a
    /// bool, the ReturnVisibleIf members give Visible or Collapsed.
    /// </summary>
    public enum EvaluateConditionConverterBehaviour
    {
        ReturnTrueIfOne,
        ReturnTrueIfZero,
        ReturnTrueIfStringIsNullOrEmpty,
        ReturnTrueIfStringIsNotNullOrEmpty,
        ReturnTrueIfPositive,
        ReturnVisibleIfTrue,
        ReturnVisibleIfFalse,
        ReturnVisibleIfNull,
        ReturnVisibleIfNotNull,
        ReturnVisibleIfZero,
        ReturnVisibleIfNotZero,
        ReturnVisibleIfOne,
        ReturnVisibleIfNotOne,
        ReturnVisibleIfGreaterThanOne,
        ReturnVisibleIfNotGreaterThanOne,
        ReturnVisibleIfPositive,
        ReturnVisibleIfNotPositive,
        ReturnVisibleIfNegative,
        ReturnVisibleIfNotNegative,
        ReturnVisibleIfStringIsEmpty,
        ReturnVisibleIfStringIsNullOrEmpty,
        ReturnVisibleIfStringIsNotNullOrEmpty
    }
}
