/*
 * Pairs a variable or function expression string with a decimal value.
 */
namespace Zalvero.Grouper
{
    public class ThresholdGrouperOutput
    {
        public string VariableFunctionExpression { get; set; }
        public decimal Value { get; set; }
    }
}
