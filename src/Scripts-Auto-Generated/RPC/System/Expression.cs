/*
 * Pairs an expression ID with a list of ExpressionParameter entries, one per level, and converts
 * both to and from JSON. ToString uses System.Linq to nest each parameter's JSON in an array.
 */
using System.Linq;

namespace FennoRo.RPC
{
    #pragma warning disable 169, 219, 414

    /// <summary>
    /// 数式リソース
    /// </summary>
    public class Expression {
        public Expression() {}
        public Expression(int expressionId, System.Collections.Generic.List<ExpressionParameter> parametersByLevel) {
            this.ExpressionId = expressionId;
            this.ParametersByLevel = parametersByLevel;
        }
        /// <summary>
        /// 数式ID
        /// </summary>
        public int ExpressionId { get; set; }

        /// <summary>
        /// 計算パラメータたちのリスト インデックスはそれぞれのレベル
        /// </summary>
        public System.Collections.Generic.List<ExpressionParameter> ParametersByLevel { get; set; }


        #region Utility

        public override string ToString() {
            System.Collections.Generic.List<string> parameters = new System.Collections.Generic.List<string>();
            parameters.Add("\"expression_id\":"+ JsonExtensions.ToJson(this.ExpressionId));
            // Entries are written in list order, so the index positions that stand for levels are
            // kept in the output array. A null list makes Select throw, while an empty one gives
            // [].
            parameters.Add("\"parameters_by_level\":[" + string.Join(",", this.ParametersByLevel.Select(i => JsonExtensions.ToJson(i)).ToArray()) + "]");
            return "{"+ string.Join(",", parameters) +"}";
        }

        public static Expression Parse(string json) {
            // The typed null selects the Expression overload of Create.
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((Expression) null);
        }

        public static System.Collections.Generic.List<Expression> ParseList(string json) {
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((System.Collections.Generic.List<Expression>) null);
        }
        #endregion // Utility
    }
}
