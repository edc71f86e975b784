/*
 * Defines an internal class with an empty public parameterless constructor.
 */
namespace UIComponents {
    class UIInterface {
        public UIInterface() {

        }
    }
}
