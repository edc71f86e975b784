/*
 * Holds per-user display, SIP and inactivity settings for editing in a property grid, and loads
 * and saves them as User and Group elements under a Privileges XML node. PrivilegesObj.init reads
 * all users first and then all groups. It builds UserObj and GroupObj objects through their
 * property setters, so setter side effects also apply during loading. Group membership is resolved
 * against the users already loaded. Intercom accounts are found through the searchObjByType
 * delegate, which must be set before init when any entry uses the system PBX, and initPbxUsers
 * repeats that lookup later from the same XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using commComponents.GlobalizedPropertyGrid;
using System.ComponentModel;
using System.Reflection;
namespace commComponents
{
    /// <summary>
    /// One user's settings as edited in the property grid. The Browsable, PropertyOrder and
    /// TypeConverter attributes on each property drive the grid, and updateNode writes the values
    /// as 0/1 flags and integer enum values.
    /// </summary>
    public class UserObj : GlobalizedObject
    {
        /// <summary>
        /// Numeric identity, written as the id attribute and matched against the entries of a
        /// group's users_list; nothing in this class changes it after construction.
        /// </summary>
        int id;
        string _name;
        public GroupObj memberOf;
        bool _display_cursor;
        bool _full_screen;
        bool _sound_on_click;
        bool _reduce_long_press;
        /// <summary>
        /// A new user starts without SIP, and the random port defaults to true, the same default
        /// init uses when sip_client_random_port is absent.
        /// </summary>
        bool _sip_client = false;
        bool _sip_client_random_port = true;
        string _sip_username;
        string _sip_password;
        string _sip_pbx_ip;
        int _sip_pbx_port;
        bool _block_swipe;
        bool _status_bar;
        bool _use_sys_pbx;
        bool _register;
        /// <summary>
        /// Account selected while _use_sys_pbx is set; updateNode then takes the SIP username,
        /// password, PBX address and port from it instead of from the _sip_* fields below.
        /// </summary>
        SysIntercomAccount _sys_pbx_user;
        SipRingtone _sip_ringtone;
        CommSipProtocolType _sip_protocol;

        bool _use_inactivity_timer;
        /// <summary>
        /// Starts at 60, the lower bound that the inactivity_interval setter enforces.
        /// </summary>
        int _inactivity_interval = 60;
        int _inactivity_function;
        int _inactivity_page;
        /// <summary>
        /// The plain password and the value Utilities.MD5c derives from it are both assigned only
        /// in the cloud_password setter, so they change together.
        /// </summary>
        string _cloud_password;
        string _cloud_password_hashed;

        /// <summary>
        /// Only cursor display and full screen start enabled. The final call hides the inactivity
        /// detail properties, because the timer flag is still false at that point.
        /// </summary>
        public UserObj(int idN, string userName)
        {
            id = idN;
            _name = userName;
            _display_cursor = true;
            _full_screen = true;
            UpdatePropertyGridVisibleItems();
        }
        /// <summary>
        /// Used by PrivilegesObj to match User elements and users_list entries to loaded users.
        /// </summary>
        public int getId()
        {
            return id;
        }
        /// <summary>
        /// Writes this user's state as attributes on the given element. The conditions are nested:
        /// SIP detail is written only for a SIP client, credentials only when registering, and
        /// inactivity detail only when the timer is on. Booleans become "1" or "0" and enums their
        /// integer value, which is the form PrivilegesObj.init parses back.
        /// </summary>
        public void updateNode(ref XmlElement node)
        {
            node.SetAttribute("id", id.ToString());
            node.SetAttribute("name", _name);
            node.SetAttribute("display_cursor", _display_cursor ? "1" : "0");
            node.SetAttribute("full_screen", _full_screen ? "1" : "0");
            node.SetAttribute("sound_on_click", _sound_on_click ? "1" : "0");
            node.SetAttribute("block_swipe", _block_swipe ? "1" : "0");
            node.SetAttribute("status_bar", _status_bar ? "1" : "0");
            node.SetAttribute("long_press_reduced", _reduce_long_press ? "1" : "0");
            node.SetAttribute("sip_client", _sip_client ? "1" : "0");
            // With sip_client false, none of register, ringtone, random port, protocol or
            // credentials are written, and init then uses its defaults for them on reload.
            if (_sip_client)
            {
                node.SetAttribute("register", _register ? "1" : "0");
                node.SetAttribute("sip_ringtone", ((int)_sip_ringtone).ToString());
                node.SetAttribute("sip_client_random_port", _sip_client_random_port ? "1" : "0");
                node.SetAttribute("sip_protocol", ((int)_sip_protocol).ToString());
                if (_register)
                {
                    node.SetAttribute("use_sys_pbx", _use_sys_pbx ? "1" : "0");
                    // With a system account in use, credentials come from the account object. If
                    // no account is selected, use_sys_pbx is still written but sys_pbx_user is
                    // not, so a reload finds no match and sys_pbx_user stays null.
                    if (_use_sys_pbx)
                    {
                        if (_sys_pbx_user != null)
                        {
                            // This index is what init and initPbxUsers compare against
                            // SysIntercomAccount.index when reloading.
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
            node.SetAttribute("inactivity_enabled", _use_inactivity_timer ? "1" : "0");
            if (_use_inactivity_timer)
            {
                node.SetAttribute("inactivity_interval", _inactivity_interval.ToString());
                node.SetAttribute("inactivity_function", _inactivity_function.ToString());
                node.SetAttribute("inactivity_page", _inactivity_page.ToString());
            }
            // The cloud attributes are skipped until a password has been assigned; that assignment
            // also filled the hashed value written next.
            if (_cloud_password != null)
            {
                node.SetAttribute("cloud_password", _cloud_password.ToString());
                node.SetAttribute("cloud_password_hashed", _cloud_password_hashed.ToString());
            }
        }
        /// <summary>
        /// Makes the grid show or hide the interval, function and page properties to follow
        /// _use_inactivity_timer. It does this by writing, through reflection, the private field
        /// named by Utilities.BrowsableField inside each property's BrowsableAttribute. The method
        /// reads no other flag, so calls from the SIP setters leave visibility to the timer flag
        /// alone.
        /// </summary>
        public void UpdatePropertyGridVisibleItems()
        {

            // Each block fetches the attribute instance from this object's property descriptor and
            // overwrites its stored value with the timer flag.
            PropertyDescriptor minute_descriptor = TypeDescriptor.GetProperties(this)["inactivity_interval"];
            BrowsableAttribute attrib_minute = (BrowsableAttribute)minute_descriptor.Attributes[typeof(BrowsableAttribute)];
            FieldInfo fieldinfo_minute = attrib_minute.GetType().GetField(Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
            fieldinfo_minute.SetValue(attrib_minute, _use_inactivity_timer);


            PropertyDescriptor function_descriptor = TypeDescriptor.GetProperties(this)["inactivity_function"];
            BrowsableAttribute attrib_function = (BrowsableAttribute)function_descriptor.Attributes[typeof(BrowsableAttribute)];
            FieldInfo fieldinfo_function = attrib_function.GetType().GetField(Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
            fieldinfo_function.SetValue(attrib_function, _use_inactivity_timer);

            PropertyDescriptor page_descriptor = TypeDescriptor.GetProperties(this)["inactivity_page"];
            BrowsableAttribute attrib_page = (BrowsableAttribute)page_descriptor.Attributes[typeof(BrowsableAttribute)];
            FieldInfo fieldinfo_page = attrib_page.GetType().GetField(Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
            fieldinfo_page.SetValue(attrib_page, _use_inactivity_timer);
        }
        /// <summary>
        /// Copies the group's display flags, the sip_client flag and the manual SIP credentials
        /// straight into the fields, bypassing the setters, so no grid refresh runs. Register,
        /// protocol, ringtone, system account, long-press and inactivity settings keep their
        /// current values.
        /// </summary>
        public void copyPropertiesFromGroup(GroupObj group)
        {
            _display_cursor = group.display_cursor;
            _full_screen = group.full_screen;
            _sound_on_click = group.sound_on_click;
            _block_swipe = group.block_swipe;
            _status_bar = group.status_bar;

            _sip_client = group.sip_client;

            _sip_username = group.sip_username;
            _sip_password = group.sip_password;
            _sip_pbx_ip = group.sip_pbx_ip;
            _sip_pbx_port = group.sip_pbx_port;
        }


        [GlobalizedPropertyGrid.PropertyOrder(0)]
        [Browsable(true)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [GlobalizedPropertyGrid.PropertyOrder(1)]
        [Browsable(true)]
        [PasswordPropertyText(true)]
        public string cloud_password
        {
            get { return _cloud_password; }
            // Every assignment recomputes the hashed value from the new text. init loads a stored
            // password through this setter, so the hash is always derived here and never read from
            // XML.
            set 
            {
                _cloud_password = value;
                _cloud_password_hashed = Utilities.MD5c(_cloud_password);                
            }
        }

        /// <summary>
        /// Read-only and hidden from the grid; it changes only as a side effect of setting
        /// cloud_password.
        /// </summary>
        [Browsable(false)]
        [GlobalizedPropertyGrid.PropertyOrder(1000)]
        public string cloud_password_hashed
        {
            get { return _cloud_password_hashed; }
        }

        [GlobalizedPropertyGrid.PropertyOrder(2)]
        [Browsable(true)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool display_cursor
        {
            get { return _display_cursor; }
            set { _display_cursor = value; }
        }
        [GlobalizedPropertyGrid.PropertyOrder(3)]
        [Browsable(true)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool full_screen
        {
            get { return _full_screen; }
            set { _full_screen = value; }
        }
        [GlobalizedPropertyGrid.PropertyOrder(4)]
        [Browsable(true)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool sound_on_click
        {
            get { return _sound_on_click; }
            set { _sound_on_click = value; }
        }
        [GlobalizedPropertyGrid.PropertyOrder(5)]
        [Browsable(true)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool block_swipe
        {
            get { return _block_swipe; }
            set { _block_swipe = value; }
        }
        [GlobalizedPropertyGrid.PropertyOrder(6)]
        [Browsable(true)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool status_bar
        {
            get { return _status_bar; }
            set { _status_bar = value; }
        }
        [GlobalizedPropertyGrid.PropertyOrder(6)]
        [Browsable(false)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool reduce_long_press
        {
            get { return _reduce_long_press; }
            set { _reduce_long_press = value; }
        }
        [Browsable(false)]
        [GlobalizedPropertyGrid.PropertyOrder(7)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool sip_client
        {
            get { return _sip_client; }
            // Refreshes grid visibility after the change, although the refresh depends only on the
            // inactivity flag.
            set
            {
                _sip_client = value;
                UpdatePropertyGridVisibleItems();
            }
        }
        [Browsable(false)]
        [GlobalizedPropertyGrid.PropertyOrder(8)]
        public SipRingtone sip_ringtone
        {
            get { return _sip_ringtone; }
            set { _sip_ringtone = value; }
        }

        [GlobalizedPropertyGrid.PropertyOrder(9)]
        [Browsable(false)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool sip_client_random_port
        {
            get { return _sip_client_random_port; }
            set { _sip_client_random_port = value; }
        }
        [Browsable(false)]
        [GlobalizedPropertyGrid.PropertyOrder(10)]
        [TypeConverter(typeof(MyEnumExpandableConverter))]
        public CommSipProtocolType sip_protocol
        {
            get { return _sip_protocol; }
            set { _sip_protocol = value; }
        }
        [Browsable(false)]
        [GlobalizedPropertyGrid.PropertyOrder(11)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool register
        {
            get { return _register; }
            set
            {
                _register = value;
                UpdatePropertyGridVisibleItems();
            }
        }

        [Browsable(false)]
        [GlobalizedPropertyGrid.PropertyOrder(12)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool use_sys_pbx
        {
            get { return _use_sys_pbx; }
            // Turning the system PBX on forces TCP and a random client port, overwriting any
            // earlier values; turning it off leaves both unchanged. init reads sip_protocol and
            // sip_client_random_port before calling this setter, so a stored non-TCP protocol
            // together with use_sys_pbx=1 loads as TCP.
            set
            {
                _use_sys_pbx = value;
                UpdatePropertyGridVisibleItems();
                if (value == true)
                {
                    _sip_protocol = CommSipProtocolType.TCP;
                    _sip_client_random_port = true;
                }
            }
        }

        [Browsable(false)]
        [GlobalizedPropertyGrid.PropertyOrder(13)]
        [TypeConverter(typeof(SysIntercomAccountList))]
        public SysIntercomAccount sys_pbx_user
        {
            // Holds an account object that init or initPbxUsers resolve by its index; the grid
            // lists choices through the SysIntercomAccountList converter.
            get { return _sys_pbx_user; }
            set { _sys_pbx_user = value; }
        }


        [Browsable(false)]
        [GlobalizedPropertyGrid.PropertyOrder(20)]
        public string sip_username
        {
            get { return _sip_username; }
            set { _sip_username = value; }
        }

        [Browsable(false)]
        [GlobalizedPropertyGrid.PropertyOrder(21)]
        public string sip_password
        {
            get { return _sip_password; }
            set { _sip_password = value; }
        }
        [Browsable(false)]
        [GlobalizedPropertyGrid.PropertyOrder(22)]
        public string sip_pbx_ip
        {
            get { return _sip_pbx_ip; }
            set { _sip_pbx_ip = value; }
        }
        [Browsable(false)]
        [GlobalizedPropertyGrid.PropertyOrder(23)]
        public int sip_pbx_port
        {
            get { return _sip_pbx_port; }
            set { _sip_pbx_port = value; }
        }       

        // new inactivity        
        [Browsable(true)]
        [GlobalizedPropertyGrid.PropertyOrder(30)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool use_inactivity_timer
        {
            get { return _use_inactivity_timer; }
            // Switching the timer shows or hides the interval, function and page properties in the
            // grid at once.
            set 
            { 
                _use_inactivity_timer = value;
                UpdatePropertyGridVisibleItems();
            }
        }
        [Browsable(false)]
        [GlobalizedPropertyGrid.PropertyOrder(31)]
        public int inactivity_interval
        {
            get { return _inactivity_interval; }
            // Clamps the value into the range 60 to 600: 30 becomes 60, 900 becomes 600, and 120
            // is kept. Values loaded by init pass through this clamp too.
            set
            {
                if (value < 60)
                    _inactivity_interval = 60;
                else if (value > 600)
                    _inactivity_interval = 600;
                else
                    _inactivity_interval = value;
            }
        }
        [GlobalizedPropertyGrid.PropertyOrder(32)]
        [Browsable(false)]
        public int inactivity_function
        {
            get { return _inactivity_function; }
            set { _inactivity_function = value; }
        }

        [Browsable(false)]
        [GlobalizedPropertyGrid.PropertyOrder(33)]
        public int inactivity_page
        {
            get { return _inactivity_page; }
            set { _inactivity_page = value; }
        }        
    }
    /// <summary>
    /// Owns the user and group lists and the XML node they are loaded from; searchObjByType lets it
    /// find intercom account objects held elsewhere.
    /// </summary>
    public class PrivilegesObj
    {
        public XmlNode my_node;
        public List<GroupObj> groups;
        public List<UserObj> users;

        public d_CheckRestrictedObjects checkRestrictedObjects_Del;
        /// <summary>
        /// Called with a type and true to list the candidate accounts. Each returned item is cast
        /// to SysIntercomAccount by the foreach, so every item must be one.
        /// </summary>
        public d_searchObjByType searchObjByType;

        /// <summary>
        /// Starts with empty lists and no node or delegates; searchObjByType must be assigned
        /// before init if any entry uses the system PBX.
        /// </summary>
        public PrivilegesObj()
        {
            groups = new List<GroupObj>();
            users = new List<UserObj>();
        }
        /// <summary>
        /// Keeps the given list objects themselves, so a later init on this instance appends to the
        /// caller's lists.
        /// </summary>
        public PrivilegesObj(List<GroupObj> groupsList, List<UserObj> usersList, XmlNode node, d_CheckRestrictedObjects check_del, d_searchObjByType search_del)
        {
            groups = groupsList;
            users = usersList;
            my_node = node;
            checkRestrictedObjects_Del = check_del;
            searchObjByType = search_del;
        }
        /// <summary>
        /// Ensures a Privileges child exists under XmlCfg, then appends one UserObj per User
        /// element and one GroupObj per Group element to the current lists without clearing them.
        /// Elements whose id is not an integer are skipped. A full pass over users runs before the
        /// groups, so each group's users_list can refer to users from anywhere in the element.
        /// </summary>
        public virtual void init(XmlNode XmlCfg)
        {
            my_node = XmlCfg;
            // Creating the element requires XmlCfg to belong to a document. An empty Privileges
            // element leaves both lists as they were.
            if (my_node["Privileges"] == null)
                my_node.AppendChild(my_node.OwnerDocument.CreateElement("Privileges"));
            int tmpInt;
            foreach (XmlNode tmpXmlNode in my_node["Privileges"].ChildNodes)
            {
                // A missing or non-integer id makes TryParse fail, so that User element is
                // ignored.
                if (tmpXmlNode.Name == "User" && int.TryParse(((XmlElement)tmpXmlNode).GetAttribute("id"), out tmpInt))
                {
                    UserObj _user = new UserObj(int.Parse(((XmlElement)tmpXmlNode).GetAttribute("id")), ((XmlElement)tmpXmlNode).GetAttribute("name"));
                    // Only the exact string "1" reads as true; a missing attribute gives an empty
                    // string and so false.
                    _user.display_cursor = ((XmlElement)tmpXmlNode).GetAttribute("display_cursor") == "1" ? true : false;
                    _user.full_screen = ((XmlElement)tmpXmlNode).GetAttribute("full_screen") == "1" ? true : false;
                    _user.sound_on_click = ((XmlElement)tmpXmlNode).GetAttribute("sound_on_click") == "1" ? true : false;
                    _user.block_swipe = ((XmlElement)tmpXmlNode).GetAttribute("block_swipe") == "1" ? true : false;
                    _user.status_bar = ((XmlElement)tmpXmlNode).GetAttribute("status_bar") == "1" ? true : false;
                    _user.reduce_long_press = ((XmlElement)tmpXmlNode).GetAttribute("long_press_reduced") == "1" ? true : false;
                    _user.sip_client = ((XmlElement)tmpXmlNode).GetAttribute("sip_client") == "1" ? true : false;
                    // Missing attributes fall back to explicit defaults: register false, random
                    // port true, protocol TCP and system PBX off.
                    if (((XmlElement)tmpXmlNode).Attributes["register"] == null)
                        _user.register = false;
                    else
                        _user.register = ((XmlElement)tmpXmlNode).GetAttribute("register") == "1" ? true : false;

                    if (((XmlElement)tmpXmlNode).Attributes["sip_client_random_port"] == null)
                        _user.sip_client_random_port = true;
                    else
                        _user.sip_client_random_port = ((XmlElement)tmpXmlNode).GetAttribute("sip_client_random_port") == "1" ? true : false;

                    // int.Parse throws on a non-numeric value, so a malformed sip_protocol,
                    // sip_ringtone or inactivity attribute ends init with an exception.
                    if (((XmlElement)tmpXmlNode).Attributes["sip_protocol"] == null)
                        _user.sip_protocol = CommSipProtocolType.TCP;
                    else
                        _user.sip_protocol = (CommSipProtocolType)int.Parse(((XmlElement)tmpXmlNode).GetAttribute("sip_protocol"));

                    // Set after protocol and random port, so the setter's TCP and random-port
                    // override applies to the values just loaded.
                    if (((XmlElement)tmpXmlNode).Attributes["use_sys_pbx"] == null)
                        _user.use_sys_pbx = false;
                    else
                        _user.use_sys_pbx = ((XmlElement)tmpXmlNode).GetAttribute("use_sys_pbx") == "1" ? true : false;

                    // An empty or missing ringtone leaves the enum at its default value.
                    if (((XmlElement)tmpXmlNode).GetAttribute("sip_ringtone") != "")
                        _user.sip_ringtone = (SipRingtone)int.Parse(((XmlElement)tmpXmlNode).GetAttribute("sip_ringtone"));
                    // Picks the first account whose index equals the sys_pbx_user attribute. With
                    // no match or a non-numeric attribute, sys_pbx_user stays null, and the manual
                    // credentials in the XML are not read in this branch.
                    if (_user.use_sys_pbx == true)
                    {
                        List<object> _sysObjs = searchObjByType(typeof(SysIntercomAccount), true);
                        foreach (SysIntercomAccount _intercomSys in _sysObjs)
                        {
                            if (int.TryParse(((XmlElement)tmpXmlNode).GetAttribute("sys_pbx_user"), out tmpInt) && _intercomSys.index == tmpInt)
                            {
                                _user.sys_pbx_user = _intercomSys;
                                break;
                            }
                        }
                    }
                    else
                    {
                        _user.sip_username = ((XmlElement)tmpXmlNode).GetAttribute("sip_username");
                        _user.sip_password = ((XmlElement)tmpXmlNode).GetAttribute("sip_password");
                        _user.sip_pbx_ip = ((XmlElement)tmpXmlNode).GetAttribute("sip_pbx_ip");
                        // A port that fails to parse keeps the field's default of 0.
                        if (int.TryParse(((XmlElement)tmpXmlNode).GetAttribute("sip_pbx_port"), out tmpInt))
                            _user.sip_pbx_port = tmpInt;
                    }

                    // Each inactivity attribute is applied only when present. The interval setter
                    // clamps out-of-range values, so a stored 1000 loads as 600.
                    if(((XmlElement)tmpXmlNode).Attributes["inactivity_enabled"]!=null)
                        _user.use_inactivity_timer = ((XmlElement)tmpXmlNode).GetAttribute("inactivity_enabled") == "1" ? true : false;
                    if (((XmlElement)tmpXmlNode).Attributes["inactivity_interval"] != null)
                        _user.inactivity_interval = int.Parse(((XmlElement)tmpXmlNode).GetAttribute("inactivity_interval"));
                    if (((XmlElement)tmpXmlNode).Attributes["inactivity_function"] != null)
                        _user.inactivity_function = int.Parse(((XmlElement)tmpXmlNode).GetAttribute("inactivity_function"));
                    if (((XmlElement)tmpXmlNode).Attributes["inactivity_page"] != null)
                        _user.inactivity_page = int.Parse(((XmlElement)tmpXmlNode).GetAttribute("inactivity_page"));

                    // Loading goes through the setter, which recomputes the hashed value; a stored
                    // cloud_password_hashed attribute is not read.
                    if (((XmlElement)tmpXmlNode).Attributes["cloud_password"] != null)
                        _user.cloud_password = ((XmlElement)tmpXmlNode).Attributes["cloud_password"].Value;

                    this.users.Add(_user);
                }
            }
            foreach (XmlNode tmpXmlNode in my_node["Privileges"].ChildNodes)
            {
                // Groups follow the same parsing rules as users; the group id comes from tmpInt,
                // which TryParse has just filled.
                if (tmpXmlNode.Name == "Group" && int.TryParse(((XmlElement)tmpXmlNode).GetAttribute("id"), out tmpInt))
                {
                    GroupObj _group = new GroupObj(tmpInt, ((XmlElement)tmpXmlNode).GetAttribute("name"));
                    _group.display_cursor = ((XmlElement)tmpXmlNode).GetAttribute("display_cursor") == "1" ? true : false;
                    _group.full_screen = ((XmlElement)tmpXmlNode).GetAttribute("full_screen") == "1" ? true : false;
                    _group.sound_on_click = ((XmlElement)tmpXmlNode).GetAttribute("sound_on_click") == "1" ? true : false;
                    _group.block_swipe = ((XmlElement)tmpXmlNode).GetAttribute("block_swipe") == "1" ? true : false;
                    _group.status_bar = ((XmlElement)tmpXmlNode).GetAttribute("status_bar") == "1" ? true : false;
                    _group.reduce_long_press = ((XmlElement)tmpXmlNode).GetAttribute("long_press_reduced") == "1" ? true : false;
                    _group.sip_client = ((XmlElement)tmpXmlNode).GetAttribute("sip_client") == "1" ? true : false;
                    if (((XmlElement)tmpXmlNode).Attributes["register"] == null)
                        _group.register = false;
                    else
                        _group.register = ((XmlElement)tmpXmlNode).GetAttribute("register") == "1" ? true : false;

                    if (((XmlElement)tmpXmlNode).Attributes["sip_client_random_port"] == null)
                        _group.sip_client_random_port = true;
                    else
                        _group.sip_client_random_port = ((XmlElement)tmpXmlNode).GetAttribute("sip_client_random_port") == "1" ? true : false;

                    if (((XmlElement)tmpXmlNode).Attributes["sip_protocol"] == null)
                        _group.sip_protocol = CommSipProtocolType.TCP;
                    else
                        _group.sip_protocol = (CommSipProtocolType)int.Parse(((XmlElement)tmpXmlNode).GetAttribute("sip_protocol"));

                    if (((XmlElement)tmpXmlNode).GetAttribute("sip_ringtone") != "")
                        _group.sip_ringtone = (SipRingtone)int.Parse(((XmlElement)tmpXmlNode).GetAttribute("sip_ringtone"));

                    // A missing attribute yields an empty string, which reads as false.
                    if (((XmlElement)tmpXmlNode).GetAttribute("use_sys_pbx") == null)
                        _group.use_sys_pbx = false;
                    else
                        _group.use_sys_pbx = ((XmlElement)tmpXmlNode).GetAttribute("use_sys_pbx") == "1" ? true : false;

                    if (_group.use_sys_pbx == true)
                    {
                        List<object> _sysObjs = searchObjByType(typeof(SysIntercomAccount), true);
                        foreach (SysIntercomAccount _intercomSys in _sysObjs)
                        {
                            if (int.TryParse(((XmlElement)tmpXmlNode).GetAttribute("sys_pbx_user"), out tmpInt) && _intercomSys.index == tmpInt)
                            {
                                _group.sys_pbx_user = _intercomSys;
                                break;
                            }
                        }
                    }
                    else
                    {
                        _group.sip_username = ((XmlElement)tmpXmlNode).GetAttribute("sip_username");
                        _group.sip_password = ((XmlElement)tmpXmlNode).GetAttribute("sip_password");
                        _group.sip_pbx_ip = ((XmlElement)tmpXmlNode).GetAttribute("sip_pbx_ip");
                        if (int.TryParse(((XmlElement)tmpXmlNode).GetAttribute("sip_pbx_port"), out tmpInt))
                            _group.sip_pbx_port = tmpInt;
                    }
                    
                    // users_list holds user ids separated by '|'. For example, "3|7|" splits into
                    // "3", "7" and ""; the empty piece is skipped, and each id is matched against
                    // the loaded users. An id with no matching user is ignored.
                    string[] _strUserList = ((XmlElement)tmpXmlNode).GetAttribute("users_list").Split('|');
                    foreach (string _str in _strUserList)
                    {
                        if (_str != "")
                        {
                            foreach (UserObj _user in this.users)
                            {
                                if (int.TryParse(_str, out tmpInt) && tmpInt == _user.getId())
                                {
                                    // The search stops at the first user with that id, so if two
                                    // users share an id only the earlier one is added.
                                    _group.addUser(_user);
                                    break;
                                }
                            }
                        }
                    }
                    // new inactivity
                    if (((XmlElement)tmpXmlNode).Attributes["inactivity_enabled"] != null)
                        _group.use_inactivity_timer = ((XmlElement)tmpXmlNode).GetAttribute("inactivity_enabled") == "1" ? true : false;
                    if (((XmlElement)tmpXmlNode).Attributes["inactivity_interval"] != null)
                        _group.inactivity_interval = int.Parse(((XmlElement)tmpXmlNode).GetAttribute("inactivity_interval"));
                    if (((XmlElement)tmpXmlNode).Attributes["inactivity_function"] != null)
                        _group.inactivity_function = int.Parse(((XmlElement)tmpXmlNode).GetAttribute("inactivity_function"));
                    if (((XmlElement)tmpXmlNode).Attributes["inactivity_page"] != null)
                        _group.inactivity_page = int.Parse(((XmlElement)tmpXmlNode).GetAttribute("inactivity_page"));


                    this.groups.Add(_group);
                }
            }
        }
        /// <summary>
        /// Repeats the system account lookup from the XML under my_node for each loaded user and
        /// group whose use_sys_pbx is set. It replaces sys_pbx_user when an account with a matching
        /// index is found and leaves it unchanged otherwise. It needs my_node to hold a Privileges
        /// child, as it does after init, and searchObjByType to be set.
        /// </summary>
        public void initPbxUsers()
        {
            int tmpInt;
            foreach (XmlNode tmpXmlNode in my_node["Privileges"].ChildNodes)
            {
                if (tmpXmlNode.Name == "User" && int.TryParse(((XmlElement)tmpXmlNode).GetAttribute("id"), out tmpInt))
                {
                    foreach (UserObj _User in users)
                    {
                        if (tmpInt == _User.getId())
                        {
                            // Entries that do not use the system PBX keep their current values,
                            // and the break ends the search for this element.
                            if (_User.use_sys_pbx == false)
                                break;
                            List<object> _sysObjs = searchObjByType(typeof(SysIntercomAccount), true);
                            foreach (SysIntercomAccount _intercomSys in _sysObjs)
                            {
                                // tmpInt now receives the account index. The element id it held is
                                // no longer needed, because the enclosing search breaks right
                                // after this loop.
                                if (int.TryParse(((XmlElement)tmpXmlNode).GetAttribute("sys_pbx_user"), out tmpInt) && _intercomSys.index == tmpInt)
                                {
                                    _User.sys_pbx_user = _intercomSys;
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }
            }
            foreach (XmlNode tmpXmlNode in my_node["Privileges"].ChildNodes)
            {
                if (tmpXmlNode.Name == "Group" && int.TryParse(((XmlElement)tmpXmlNode).GetAttribute("id"), out tmpInt))
                {
                    foreach (GroupObj _Group in groups)
                    {
                        if (tmpInt == _Group.getId())
                        {
                            if (_Group.use_sys_pbx == false)
                                break;
                            List<object> _sysObjs = searchObjByType(typeof(SysIntercomAccount), true);
                            foreach (SysIntercomAccount _intercomSys in _sysObjs)
                            {
                                // Same index match as for users; a group with no matching account
                                // keeps its previous sys_pbx_user.
                                if (int.TryParse(((XmlElement)tmpXmlNode).GetAttribute("sys_pbx_user"), out tmpInt) && _intercomSys.index == tmpInt)
                                {
                                    _Group.sys_pbx_user = _intercomSys;
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the not-configured resource text only when both lists are empty; a single user
        /// or group is enough to return the edit text.
        /// </summary>
        public override string ToString()
        {
            if (this.groups.Count == 0 && this.users.Count == 0)
                return Resources.strings.Priv_not_config;
            return Resources.strings.Priv_edit;
        }
    }
}
