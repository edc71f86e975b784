/*
 * Holds one intercom account, shown in a property grid through GlobalizedObject in PropertyOrder
 * sequence. The account has an index, display name, login, password and exchange address and port.
 * init fills the index, name, username and password from an XML node's attributes, and updateNode
 * writes those four back. The exchange fields are set only through their properties.
 */
using System;
using System.Xml;
using commComponents.GlobalizedPropertyGrid;
using System.ComponentModel;

namespace commComponents
{
    /// <summary>
    /// Represents an intercom account that contains properties
    /// </summary>
    public class SysIntercomAccount : commComponents.GlobalizedPropertyGrid.GlobalizedObject
    {
        private int _index;
        private String _name;
        private String _username;
        private String _password;

        private String _pbx_ip;
        private int _pbx_port;

        /// <summary>
        /// Starts with a resource-supplied name so a new account has a caption before init runs.
        /// </summary>
        public SysIntercomAccount()
        {
            _name = Resources.SysIntercomAccount.AccountName;
        }

        /// <summary>
        /// Returns the name even when init left it empty; falls back only when it is null.
        /// </summary>
        public override string ToString()
        {
            if (_name != null)
                return _name;

            return base.ToString();
        }

        /// <summary>
        /// Each missing attribute resets its field to 0 or an empty string, so no earlier value
        /// survives a call. A non-numeric index makes int.Parse throw before any later field is
        /// touched.
        /// </summary>
        public void init(XmlNode node)
        {
            if (node.Attributes["index"] != null)
            {
                _index = int.Parse(node.Attributes["index"].Value);
            }
            else
                _index = 0;

            if (node.Attributes["name"] != null)
            {
                _name = node.Attributes["name"].Value;
            }
            else
                _name = "";

            if (node.Attributes["username"] != null)
            {
                _username = node.Attributes["username"].Value;
            }
            else
                _username = "";

            if (node.Attributes["password"] != null)
            {
                _password = node.Attributes["password"].Value;
            }
            else
                _password = "";
            

        }
        /// <summary>
        /// Writes the four fields onto the element in place. SetAttribute replaces existing
        /// attributes, so a repeat call does not duplicate them.
        /// </summary>
        public void updateNode(ref XmlElement node)
        {

            node.SetAttribute("index", _index.ToString());
            node.SetAttribute("name", _name);
            node.SetAttribute("username", _username);
            node.SetAttribute("password", _password);

        }

        [Browsable(true)]
        [PropertyOrder(0)]
        public String name
        {
            set
            {
                _name = value;
            }
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Hidden from the grid but still ranked; it shares order 1 with pbx_port.
        /// </summary>
        [Browsable(false)]
        [PropertyOrder(1)]
        public int index
        {
            set
            {
                _index = value;
            }
            get
            {
                return _index;
            }
        }

        [Browsable(true)]
        [PropertyOrder(2)]
        public String username
        {
            set
            {
                _username = value;
            }
            get
            {
                return _username;
            }
        }
        [Browsable(true)]
        [PropertyOrder(3)]
        public String password
        {
            set
            {
                _password = value;
            }
            get
            {
                return _password;
            }
        }


        /// <summary>
        /// Hidden like pbx_ip; its order matters only when properties are listed without a filter.
        /// </summary>
        [Browsable(false)]
        [PropertyOrder(1)]
        public int pbx_port
        {
            set
            {
                _pbx_port = value;
            }
            get
            {
                return _pbx_port;
            }
        }

        [Browsable(false)]
        [PropertyOrder(3)]
        public String pbx_ip
        {
            set
            {
                _pbx_ip = value;
            }
            get
            {
                return _pbx_ip;
            }
        }

    }


}
