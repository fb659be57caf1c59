/*
 * Carries an element ID paired with the ID of its weak element, and converts between this pair and
 * JSON text.
 */
namespace FennoRo.RPC
{
    #pragma warning disable 169, 219, 414

    public class ElementCompatibility {
        public ElementCompatibility() {}
        public ElementCompatibility(int element, int weakElement) {
            this.Element = element;
            this.WeakElement = weakElement;
        }
        /// <summary>
        /// 属性のID
        /// </summary>
        public int Element { get; set; }

        /// <summary>
        /// 弱点の属性のID
        /// </summary>
        public int WeakElement { get; set; }


        #region Utility

        /// <summary>
        /// Writes the keys in a fixed order, element then weak_element. Each key is followed by the
        /// text JsonExtensions.ToJson returns, and the pairs are joined by commas inside braces.
        /// </summary>
        public override string ToString() {
            System.Collections.Generic.List<string> parameters = new System.Collections.Generic.List<string>();
            parameters.Add("\"element\":"+ JsonExtensions.ToJson(this.Element));
            parameters.Add("\"weak_element\":"+ JsonExtensions.ToJson(this.WeakElement));
            return "{"+ string.Join(",", parameters) +"}";
        }

        public static ElementCompatibility Parse(string json) {
            // The null cast holds no value. Only its static type matters, and it chooses the
            // Create overload that builds an ElementCompatibility.
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((ElementCompatibility) null);
        }

        public static System.Collections.Generic.List<ElementCompatibility> ParseList(string json) {
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((System.Collections.Generic.List<ElementCompatibility>) null);
        }
        #endregion // Utility
    }
}
