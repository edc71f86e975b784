/*
 * A group of panel users in the privileges. It carries the same settings as UserObj, under the same
 * property names, so the users editor can copy a changed group setting to each member through its
 * property descriptor. updateNode writes the Group element that PrivilegesObj.init reads back,
 * with the member ids in users_list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Xml;
using commComponents.GlobalizedPropertyGrid;

namespace commComponents
{
    public class GroupObj : GlobalizedObject
    {
        /// <summary>
        /// Set only by the constructor; getId returns it and updateNode writes it as the id
        /// attribute.
        /// </summary>
        int id;
        string _name;
        /// <summary>
        /// Filled by addUser; updateNode saves only each member's id.
        /// </summary>
        public List<UserObj> users_list = new List<UserObj>();
        bool _display_cursor = true;
        bool _full_screen = true;
        bool _sound_on_click;
        bool _block_swipe;
        bool _status_bar;
        bool _reduce_long_press;
        bool _sip_client;
        bool _register;
        /// <summary>
        /// Starts on, and use_sys_pbx sets it back on whenever the system PBX is chosen.
        /// </summary>
        bool _sip_client_random_port = true;
        CommSipProtocolType _sip_protocol;
        SipRingtone _sip_ringtone;
        bool _use_sys_pbx;
        SysIntercomAccount _sys_pbx_user;
        string _sip_username;
        string _sip_password;
        string _sip_pbx_ip;
        int _sip_pbx_port;
        bool _use_inactivity_timer;
        /// <summary>
        /// The initializer bypasses the setter's clamp; 60 is already its lower bound.
        /// </summary>
        int _inactivity_interval = 60;
        int _inactivity_function;
        int _inactivity_page;

        public GroupObj(int idN, string groupName)
        {
            id = idN;
            _name = groupName;
            // The timer starts off, so this hides the three inactivity properties from the first
            // display.
            UpdatePropertyGridVisibleItems();
        }

        public int getId()
        {
            return id;
        }

        /// <summary>
        /// Adds the user to this group and makes the group the user's memberOf.
        /// </summary>
        public void addUser(UserObj u)
        {
            // No duplicate or previous-group check: adding a user twice lists its id twice, and a
            // user added to a second group stays in the first group's list while memberOf points
            // to the second.
            users_list.Add(u);
            u.memberOf = this;
        }

        public void updateNode(ref XmlElement node)
        {
            // Only attributes are set on node; booleans are written as "1" or "0" and enums as
            // their integer values.
            node.SetAttribute("id", id.ToString());
            node.SetAttribute("name", _name);
            node.SetAttribute("display_cursor", _display_cursor ? "1" : "0");
            node.SetAttribute("full_screen", _full_screen ? "1" : "0");
            node.SetAttribute("sound_on_click", _sound_on_click ? "1" : "0");
            node.SetAttribute("block_swipe", _block_swipe ? "1" : "0");
            node.SetAttribute("status_bar", _status_bar ? "1" : "0");
            node.SetAttribute("long_press_reduced", _reduce_long_press ? "1" : "0");
            node.SetAttribute("sip_client", _sip_client ? "1" : "0");
            // The SIP settings nest: ringtone, port and protocol only with sip_client on, and
            // account attributes only with register on. Those come from the selected system
            // account when use_sys_pbx is on and from the manual fields otherwise.
            if (_sip_client)
            {
                node.SetAttribute("register", _register ? "1" : "0");
                // The ringtone and protocol are written as enum integers, so reordering those enum
                // members changes what saved values mean.
                node.SetAttribute("sip_ringtone", ((int)_sip_ringtone).ToString());
                node.SetAttribute("sip_client_random_port", _sip_client_random_port ? "1" : "0");
                node.SetAttribute("sip_protocol", ((int)_sip_protocol).ToString());
                if (_register)
                {
                    node.SetAttribute("use_sys_pbx", _use_sys_pbx ? "1" : "0");
                    if (_use_sys_pbx)
                    {
                        // With use_sys_pbx on but no account chosen, no credentials or PBX address
                        // are written.
                        if (_sys_pbx_user != null)
                        {
                            node.SetAttribute("sys_pbx_user", _sys_pbx_user.index.ToString());
                            node.SetAttribute("sip_username", _sys_pbx_user.username);
                            node.SetAttribute("sip_password", _sys_pbx_user.password);
                            node.SetAttribute("sip_pbx_ip", _sys_pbx_user.pbx_ip);
                            node.SetAttribute("sip_pbx_port", _sys_pbx_user.pbx_port.ToString());
                        }
                    }
                    else
                    {
                        node.SetAttribute("sip_username", _sip_username);
                        node.SetAttribute("sip_password", _sip_password);
                        node.SetAttribute("sip_pbx_ip", _sip_pbx_ip);
                        node.SetAttribute("sip_pbx_port", _sip_pbx_port.ToString());
                    }
                }
            }
            // Member ids join with "|": users 3 and 7 give "3|7", and an empty group gives an
            // empty attribute.
            List<string> ids = new List<string>();
            foreach (UserObj u in users_list)
                ids.Add(u.getId().ToString());
            node.SetAttribute("users_list", string.Join("|", ids.ToArray()));
            node.SetAttribute("inactivity_enabled", _use_inactivity_timer ? "1" : "0");
            // Interval, function and page are saved only while the timer is on, matching when the
            // grid shows them.
            if (_use_inactivity_timer)
            {
                node.SetAttribute("inactivity_interval", _inactivity_interval.ToString());
                node.SetAttribute("inactivity_function", _inactivity_function.ToString());
                node.SetAttribute("inactivity_page", _inactivity_page.ToString());
            }
        }

        /// <summary>
        /// Shows the three inactivity settings only while the inactivity timer is on, as UserObj does.
        /// </summary>
        public void UpdatePropertyGridVisibleItems()
        {
            // These names must match the properties below; an unknown one yields a null descriptor
            // and throws.
            foreach (string p in new string[] { "inactivity_interval", "inactivity_function", "inactivity_page" })
            {
                BrowsableAttribute attrib = (BrowsableAttribute)TypeDescriptor.GetProperties(this)[p].Attributes[typeof(BrowsableAttribute)];
                // Overwrites the private field behind BrowsableAttribute, named by
                // Utilities.BrowsableField, on the instance TypeDescriptor returns, so the grid
                // shows these properties exactly while the timer is on, overriding their
                // Browsable(false).
                attrib.GetType().GetField(Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(attrib, _use_inactivity_timer);
            }
        }

        [PropertyOrder(0)]
        [Browsable(true)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        [PropertyOrder(2)]
        [Browsable(true)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool display_cursor
        {
            get { return _display_cursor; }
            set { _display_cursor = value; }
        }
        [PropertyOrder(3)]
        [Browsable(true)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool full_screen
        {
            get { return _full_screen; }
            set { _full_screen = value; }
        }
        [PropertyOrder(4)]
        [Browsable(true)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool sound_on_click
        {
            get { return _sound_on_click; }
            set { _sound_on_click = value; }
        }
        [PropertyOrder(5)]
        [Browsable(true)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool block_swipe
        {
            get { return _block_swipe; }
            set { _block_swipe = value; }
        }
        [PropertyOrder(6)]
        [Browsable(true)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool status_bar
        {
            get { return _status_bar; }
            set { _status_bar = value; }
        }
        /// <summary>
        /// Shares order 6 with status_bar; like the SIP properties after it, it is declared hidden
        /// and nothing in this class makes it visible.
        /// </summary>
        [PropertyOrder(6)]
        [Browsable(false)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool reduce_long_press
        {
            get { return _reduce_long_press; }
            set { _reduce_long_press = value; }
        }
        [PropertyOrder(7)]
        [Browsable(false)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool sip_client
        {
            // Turning this off drops all SIP attributes from updateNode but keeps the values in
            // memory.
            get { return _sip_client; }
            set { _sip_client = value; }
        }
        [PropertyOrder(8)]
        [Browsable(false)]
        public SipRingtone sip_ringtone
        {
            get { return _sip_ringtone; }
            set { _sip_ringtone = value; }
        }
        [PropertyOrder(9)]
        [Browsable(false)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool sip_client_random_port
        {
            get { return _sip_client_random_port; }
            set { _sip_client_random_port = value; }
        }
        [PropertyOrder(10)]
        [Browsable(false)]
        [TypeConverter(typeof(MyEnumExpandableConverter))]
        public CommSipProtocolType sip_protocol
        {
            get { return _sip_protocol; }
            set { _sip_protocol = value; }
        }
        [PropertyOrder(11)]
        [Browsable(false)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool register
        {
            // Gates the account attributes in updateNode; the ringtone, port and protocol
            // attributes do not depend on it.
            get { return _register; }
            set { _register = value; }
        }
        [PropertyOrder(12)]
        [Browsable(false)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool use_sys_pbx
        {
            get { return _use_sys_pbx; }
            set
            {
                _use_sys_pbx = value;
                // Choosing the system PBX forces TCP and a random port; switching it off leaves
                // both as they are.
                if (value == true)
                {
                    _sip_protocol = CommSipProtocolType.TCP;
                    _sip_client_random_port = true;
                }
            }
        }
        [PropertyOrder(13)]
        [Browsable(false)]
        [TypeConverter(typeof(SysIntercomAccountList))]
        public SysIntercomAccount sys_pbx_user
        {
            // Only this account's index, credentials and PBX address are saved, and only when
            // register and use_sys_pbx are on.
            get { return _sys_pbx_user; }
            set { _sys_pbx_user = value; }
        }
        /// <summary>
        /// Saved only when register is on and use_sys_pbx is off; with the system PBX the account's
        /// values are written in their place.
        /// </summary>
        [PropertyOrder(20)]
        [Browsable(false)]
        public string sip_username
        {
            get { return _sip_username; }
            set { _sip_username = value; }
        }
        [PropertyOrder(21)]
        [Browsable(false)]
        public string sip_password
        {
            get { return _sip_password; }
            set { _sip_password = value; }
        }
        [PropertyOrder(22)]
        [Browsable(false)]
        public string sip_pbx_ip
        {
            get { return _sip_pbx_ip; }
            set { _sip_pbx_ip = value; }
        }
        [PropertyOrder(23)]
        [Browsable(false)]
        public int sip_pbx_port
        {
            // Written with ToString; no range check on the port.
            get { return _sip_pbx_port; }
            set { _sip_pbx_port = value; }
        }
        [PropertyOrder(30)]
        [Browsable(true)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool use_inactivity_timer
        {
            get { return _use_inactivity_timer; }
            set
            {
                _use_inactivity_timer = value;
                // Refreshes visibility on every set, so the inactivity properties appear or hide
                // as the timer is toggled.
                UpdatePropertyGridVisibleItems();
            }
        }
        [PropertyOrder(31)]
        [Browsable(false)]
        public int inactivity_interval
        {
            get { return _inactivity_interval; }
            // Clamped to 60..600: 30 becomes 60, 900 becomes 600, 120 stays 120.
            set { _inactivity_interval = Math.Min(600, Math.Max(60, value)); }
        }
        [PropertyOrder(32)]
        [Browsable(false)]
        public int inactivity_function
        {
            get { return _inactivity_function; }
            // Stored as given with no range check; written only while the timer is on.
            set { _inactivity_function = value; }
        }
        [PropertyOrder(33)]
        [Browsable(false)]
        public int inactivity_page
        {
            get { return _inactivity_page; }
            // Stored as given; saved only while the timer is on.
            set { _inactivity_page = value; }
        }
    }
}
