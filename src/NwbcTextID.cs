/*
 * Text IDs register themselves by code id when constructed; Get looks one up and returns null for
 * an unknown id, so each entry pairs a code id with a translation id.
 */
namespace com.sap.nw.nwbc.translation.api {
    public partial class NwbcTextID {
        internal string _codeId;
        internal string _translationId;

        public override string ToString() {
            return _codeId + " -> " + _translationId;
        }

        public static NwbcTextID Get(string id) {
            if (!AllInstances.ContainsKey(id)) {
                return null;
            }

            return AllInstances[id];
        }

        /// <summary>
        /// A second instance with the same code id replaces the earlier one in AllInstances.
        /// </summary>
        private NwbcTextID(string codeId, string translationId) {
            AllInstances[codeId] = this;
            this._codeId = codeId;
            this._translationId = translationId;
        }
    }
}
