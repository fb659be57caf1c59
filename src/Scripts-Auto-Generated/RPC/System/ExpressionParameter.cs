/*
 * Holds a list of doubles used as polynomial coefficients and converts it to and from JSON.
 */
using System.Linq;

namespace FennoRo.RPC
{
    #pragma warning disable 169, 219, 414

    /// <summary>
    /// 数式パラメータ
    /// </summary>
    public class ExpressionParameter {
        public ExpressionParameter() {}
        public ExpressionParameter(System.Collections.Generic.List<double> coefficients) {
            this.Coefficients = coefficients;
        }
        /// <summary>
        /// 多項式の定数たちを降べき順に格納したリスト
        /// </summary>
        public System.Collections.Generic.List<double> Coefficients { get; set; }

        #region Utility

        public override string ToString() {
            System.Collections.Generic.List<string> parameters = new System.Collections.Generic.List<string>();
            // Coefficients are serialized in list order, so the ordering documented on the
            // property carries into the JSON array. For example, three coefficients produce one
            // array of three ToJson values. A null list makes Select throw.
            parameters.Add("\"coefficients\":[" + string.Join(",", this.Coefficients.Select(i => JsonExtensions.ToJson(i)).ToArray()) + "]");
            return "{"+ string.Join(",", parameters) +"}";
        }

        public static ExpressionParameter Parse(string json) {
            // The typed null picks the ExpressionParameter overload of Create.
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((ExpressionParameter) null);
        }

        public static System.Collections.Generic.List<ExpressionParameter> ParseList(string json) {
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((System.Collections.Generic.List<ExpressionParameter>) null);
        }
        #endregion // Utility
    }
}
