/*
 * One parameter of a GenericCommandDesc: the text that labels its box in the command editor, and
 * its kind. KNX parameters hold a group address, which the editor validates and lets the user pick
 * from the ETS tree.
 */
namespace commComponents
{
    public class GenericCommandParam
    {
        public enum GenericCommandParamType
        {
            Text,
            KNX
        }

        public string description;
        public GenericCommandParamType type;

        public GenericCommandParam(string m_description)
        {
            description = m_description;
            type = GenericCommandParamType.Text;
        }

        /// <summary>
        /// The description; the editor names the parameter's controls after it, so it is never null.
        /// </summary>
        public override string ToString()
        {
            return description ?? "";
        }
    }
}
