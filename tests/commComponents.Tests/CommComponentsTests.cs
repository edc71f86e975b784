/*
 * Tests commComponents types outside the UI and inside it. Outside it: the group address
 * converters, linking group addresses into communication objects, the color and enum converters,
 * and writing users and groups to XML and reading them back. Inside it: the command, collection
 * and group address dialogs, run on an STA thread through Ui.Run. Private handlers and fields are
 * reached by reflection through Call and Ui.Field. While a modal dialog blocks the calling line,
 * WinForms timers act on it from inside its own message loop, and DismissDialogs closes any
 * message box that a failing path opens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using commComponents;
using commComponents.ModColorDialog;
using Xunit;

namespace ConverterSample {
    /// <summary>
    /// Fast has the resource text "Quick" and Slow has none, so the enum converter test can check
    /// both the resource text and the fallback to the plain name.
    /// </summary>
    public enum Speed { Fast, Slow }
}

// One class: commonDefs is shared static state, so these tests must not run in parallel.
public class CommComponentsTests {
    static void Call(object o, string name, params object[] args) {
        // Calls a non-public instance method such as okButton_Click with a sender and EventArgs,
        // as a button press would.
        o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
    }

    // Closes every open window (message boxes included) on the next ticks of the UI thread.
    static void DismissDialogs() {
        // A WinForms Timer ticks on the thread pumping messages, so it also fires inside a modal
        // dialog's loop. The forms are copied with ToList first because closing one changes
        // Application.OpenForms during the loop.
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close(); };
        timer.Start();
    }

    // The context a property grid hands the converter: the edited object and its property.
    class GridContext : ITypeDescriptorContext {
        /// <summary>
        /// The converter reads which property is being edited and that property's current value
        /// from the edited object. The single-group refusal further down depends on this.
        /// </summary>
        public object Instance { get; set; }
        public PropertyDescriptor PropertyDescriptor { get; set; }
        public IContainer Container { get { return null; } }
        public void OnComponentChanged() { }
        public bool OnComponentChanging() { return true; }
        public object GetService(Type t) { return null; }
    }

    public class Groups {
        public KnxReadGroup read { get; set; }
        public KnxWriteGroup write { get; set; }
    }

    static object FromText(Groups g, string prop, string text) {
        var ctx = new GridContext { Instance = g, PropertyDescriptor = TypeDescriptor.GetProperties(g)[prop] };
        return new KnxGroupAddressConverter().ConvertFrom(ctx, null, text);
    }

    [Fact]
    public void GroupAddressTextBecomesReadAndWriteGroupsAndBack() {
        var g = new Groups { read = new KnxReadGroup(true), write = new KnxWriteGroup(true) };
        // Dots and dashes are accepted as separators and turned into slashes. The semicolon splits
        // two addresses, which is allowed only because this read group was made with true and so
        // has multiGroup set.
        var read = (KnxReadGroup)FromText(g, "read", "1.2.3;4-5-6");
        Assert.Equal(new[] { "1/2/3", "4/5/6" }, read.addresses);
        Assert.True(read.multiGroup);
        Assert.Equal("1/2/3;4/5/6", read.ToString());
        // Spaces also separate parts, and a leading asterisk sets internal_use, which ToString
        // writes back out. Empty text gives a group with no addresses.
        var write = (KnxWriteGroup)FromText(g, "write", "*31 7 255");
        Assert.True(write.internal_use);
        Assert.Equal("*31/7/255", write.ToString());
        Assert.Empty(((KnxWriteGroup)FromText(g, "write", "")).addresses);

        // refused: out of range, not three numbers, a second address on a single read group
        Assert.Throws<FormatException>(() => FromText(g, "write", "32/0/0"));
        Assert.Throws<FormatException>(() => FromText(g, "read", "1/2"));
        // The property now holds a single read group, so the same converter refuses two addresses
        // for it.
        g.read = new KnxReadGroup(false);
        Assert.Throws<FormatException>(() => FromText(g, "read", "1/2/3;1/2/4"));

        // the constructors that read saved text skip what they refuse
        Assert.Equal("1/2/3", new KnxReadGroup(true, "1/2/3;x;1/8/0").ToString());
        Assert.Empty(new KnxWriteGroup(false, "1/2/x").addresses);
        Assert.Empty(new KnxWriteGroup(true, "").addresses);
    }

    [Fact]
    public void LinkingReusesAnEquivalentObjectAndRefusesAnotherTelegramType() {
        Ui.Run(() => {
            var objects = new ArrayList();
            var ets = new Hashtable();
            // The first call makes an object for 1/2/3 and records the address in ets. The dotted
            // form with on_off returns that same object, so the text is normalized and the two
            // function types count as equivalent. With true as the sixth argument a new object is
            // made anyway, and _index gives each one's position in objects.
            var first = GenericComponent.KnxGroupIntoCommObjExt("1/2/3", CommunicationObject.ObjFunctionType.On_off_root, objects, ets);
            Assert.Same(first, GenericComponent.KnxGroupIntoCommObjExt("1.2.3", CommunicationObject.ObjFunctionType.on_off, objects, ets));
            var other = GenericComponent.KnxGroupIntoCommObjExt("1/2/3", CommunicationObject.ObjFunctionType.on_off, objects, ets, null, true);
            Assert.NotSame(first, other);
            Assert.Equal(new[] { 0, 1 }, new[] { first._index, other._index });
            // logic objects are never shared
            var logic = GenericComponent.KnxGroupIntoCommObjExt("2/0/0", CommunicationObject.ObjFunctionType.logic_bit, objects, ets);
            Assert.NotSame(logic, GenericComponent.KnxGroupIntoCommObjExt("2/0/0", CommunicationObject.ObjFunctionType.logic_bit, objects, ets));

            // Both refusals open a message box, which DismissDialogs closes. analog_value
            // conflicts with the bit telegram type already recorded for 1/2/3, and "1/2" has only
            // two parts. Each call returns null and adds nothing, and ets keeps Bit for the
            // address.
            DismissDialogs();
            Assert.Null(GenericComponent.KnxGroupIntoCommObjExt("1/2/3", CommunicationObject.ObjFunctionType.analog_value, objects, ets));
            Assert.Null(GenericComponent.KnxGroupIntoCommObjExt("1/2", CommunicationObject.ObjFunctionType.on_off, objects, ets));
            Assert.Equal(4, objects.Count);
            Assert.Equal(KNXTelegramType.Bit, ((KNXObject)ets["1/2/3"]).type);
        });
    }

    [Fact]
    public void MyColorConvertsToAndFromItsText() {
        var conv = TypeDescriptor.GetConverter(typeof(MyColor));
        // The invariant text is three comma-separated bytes in R,G,B order. Two parts throw.
        var c = (MyColor)conv.ConvertFromInvariantString("255,128,64");
        Assert.Equal(new byte[] { 255, 128, 64 }, c.GetRGB());
        Assert.Equal("255,128,64", conv.ConvertToInvariantString(c));
        Assert.ThrowsAny<Exception>(() => conv.ConvertFromInvariantString("255,128"));
    }

    [Fact]
    public void PrivilegesWrittenByUpdateNodeAreReadBackByInit() {
        var doc = new XmlDocument();
        doc.LoadXml("<Project><Privileges/></Project>");
        var ann = new UserObj(3, "Ann");
        var bob = new UserObj(5, "Bob") { sound_on_click = true };
        var carl = new UserObj(7, "Carl") { sip_client = true, register = true, use_sys_pbx = true };   // the system PBX, with no account chosen
        var staff = new GroupObj(0, "Staff") { full_screen = false, block_swipe = true, sip_client = true, register = true,
            sip_protocol = CommSipProtocolType.UDP, sip_ringtone = SipRingtone.Intercom2, sip_username = "staff", sip_pbx_ip = "10.0.0.9",
            sip_pbx_port = 5060, use_inactivity_timer = true, inactivity_interval = 900, inactivity_page = 4 };
        // addUser also sets the user's memberOf, which the read-back checks below expect to be
        // restored.
        staff.addUser(ann);
        Assert.Same(staff, ann.memberOf);
        // Each object fills a new element through updateNode, and the elements go under
        // Privileges, which is the element init reads.
        foreach (GroupObj g in new[] { staff }) {
            var e = doc.CreateElement("Group"); g.updateNode(ref e); doc.DocumentElement["Privileges"].AppendChild(e);
        }
        foreach (UserObj u in new[] { ann, bob, carl }) {
            var e = doc.CreateElement("User"); u.updateNode(ref e); doc.DocumentElement["Privileges"].AppendChild(e);
        }

        // searchObjByType is how the privileges object finds system objects. Here it offers one
        // intercom account for any type, yet Carl's sys_pbx_user still reads back null because
        // none was chosen for him.
        var p = new PrivilegesObj { searchObjByType = (t, sys) => new List<object> { new SysIntercomAccount() } };
        p.init(doc.DocumentElement);
        p.initPbxUsers();
        var read = p.groups.Single();
        Assert.Equal(0, read.getId());
        Assert.Equal("Staff", read.name);
        Assert.False(read.full_screen);
        Assert.True(read.display_cursor && read.block_swipe && read.sip_client && read.register);
        Assert.Equal(CommSipProtocolType.UDP, read.sip_protocol);
        Assert.Equal(SipRingtone.Intercom2, read.sip_ringtone);
        Assert.Equal("staff", read.sip_username);
        Assert.Equal("10.0.0.9", read.sip_pbx_ip);
        Assert.Equal(5060, read.sip_pbx_port);
        Assert.True(read.use_inactivity_timer);
        // Written as 900, the interval reads back as 600. display_cursor was never set on staff
        // and reads back true.
        Assert.Equal(600, read.inactivity_interval);
        Assert.Equal(4, read.inactivity_page);
        // With the inactivity timer on, inactivity_page is shown in the property grid.
        Assert.True(TypeDescriptor.GetProperties(read)["inactivity_page"].IsBrowsable);
        // The group keeps only its user's id, 3, and init links Ann's memberOf to the group object
        // it read. Bob belongs to no group.
        Assert.Equal(new[] { 3 }, read.users_list.Select(u => u.getId()));
        Assert.Same(read, p.users.Single(u => u.name == "Ann").memberOf);
        var bobRead = p.users.Single(u => u.name == "Bob");
        Assert.Null(bobRead.memberOf);
        Assert.True(bobRead.sound_on_click);
        var carlRead = p.users.Single(u => u.name == "Carl");
        Assert.True(carlRead.use_sys_pbx);
        Assert.Null(carlRead.sys_pbx_user);
    }

    [Fact]
    public void EnumConverterShowsTheResourceTextAndFallsBackToTheName() {
        var conv = new MyEnumExpandableConverter(typeof(ConverterSample.Speed));
        // The enum converter maps both ways: Fast to and from "Quick", and Slow through its own
        // name. An enum with no resource text, such as CommSipProtocolType, also shows its name.
        Assert.Equal("Quick", conv.ConvertToString(ConverterSample.Speed.Fast));
        Assert.Equal("Slow", conv.ConvertToString(ConverterSample.Speed.Slow));
        Assert.Equal(ConverterSample.Speed.Fast, conv.ConvertFromString("Quick"));
        Assert.Equal(ConverterSample.Speed.Slow, conv.ConvertFromString("Slow"));
        Assert.Equal("UDP", new MyEnumExpandableConverter(typeof(CommSipProtocolType)).ConvertToString(CommSipProtocolType.UDP));
    }

    public class Light {
        public string getDescription() { return "Kitchen light"; }
    }

    [Fact]
    public void CommandTreeListsCommandsByTheirOrder() {
        var light = new Light();
        // Replaces the shared command table. The last constructor argument sets the order the tree
        // uses: Off is 1, On is 2, Dim is 3.
        commonDefs.commandDescs = new Dictionary<string, GenericCommandDesc>();
        int code = 0;
        foreach (var c in new[] { Tuple.Create("Light-On", 2), Tuple.Create("Light-Dim", 3), Tuple.Create("Light-Off", 1) })
            commonDefs.commandDescs[c.Item1] = new GenericCommandDesc(c.Item1, c.Item1, 0, (string[])null, "light", 0, light, code++, 0, 0, c.Item2);
        Ui.Run(() => {
            var form = new MyCommandParamEditorForm();
            // With no argument, the list is built from commonDefs.commandDescs. Commands are
            // grouped under their owner's getDescription text, and each shows the part of its name
            // after the dash.
            form.SetItemsInList();
            var root = Ui.Field<TreeView>(form, "treeView1").Nodes.Cast<TreeNode>().Single();
            Assert.Equal("Kitchen light", root.Text);
            Assert.Equal(new[] { "Off", "On", "Dim" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
        });
    }

    public class Remote {
        /// <summary>
        /// The remote's IR commands as pairs of code and name. The parameter text refers to the
        /// names.
        /// </summary>
        public List<string[]> GetIRCommandsForSelector() { return new List<string[]> { new[] { "0", "Power" }, new[] { "1", "10" } }; }
    }

    [Fact]
    public void RemoteCommandQueueIsRebuiltFromItsStoredTextAndWrittenBackTheSame() {
        var remote = new Remote();
        var send = new GenericCommandDesc("sendCommandForRemote", "TV-Send", 1, (string[])null, "tv", 0, remote, 7);
        Ui.Run(() => {
            var form = new MyCommandParamEditorForm();
            form.SetItemsInList(new List<GenericCommandDesc> { send });
            form.Show();
            // Stored parameters are separated by |. %P500 becomes the list entry "Make Pause|500",
            // and "Power|3" stays one entry, a command followed by a number.
            form.SetParametersValue("Power|10|%P500|Power|3");
            form.SetSelectedItem(send);
            var panel = Ui.Field<SplitContainer>(form, "splitContainer1").Panel2;
            // the alias "10" is no output: outputs are 0 (All) to 8
            Assert.Equal(new[] { "Power", "10", "Make Pause|500", "Power|3" }, ((ListBox)panel.Controls["selection_list"]).Items.Cast<string>());
            // OK rebuilds param_res from the list. It must equal the stored text exactly, so
            // reading and writing the text are inverses.
            Call(form, "okButton_Click", form, EventArgs.Empty);
            Assert.Equal("Power|10|%P500|Power|3", form.param_res);
        });
    }

    [Fact]
    public void CollectionEditorShowsTheSelectedElementLetsGoOfTheLastRemovedOneAndSurvivesABadImport() {
        // Truncated XML, so the import's parsing fails.
        string bad = System.IO.Path.GetTempFileName();
        System.IO.File.WriteAllText(bad, "<Elements Type=");
        Ui.Run(() => {
            var form = new MyCollectionEditorForm();
            // The element type is set first, then the list, and populateTree makes one node per
            // element.
            form.SetObjType(typeof(Light));
            form.my_list = new List<Light> { new Light() };
            form.populateTree();
            form.ShowImportExportBtn();
            form.Show();
            var tree = Ui.Field<TreeView>(form, "treeView1");
            var grid = Ui.Field<PropertyGrid>(form, "propertyGrid");
            tree.SelectedNode = tree.Nodes[0];
            // Selecting a node puts its Tag, the element itself, into the property grid.
            Assert.Same(tree.Nodes[0].Tag, grid.SelectedObject);
            // the import dialog (Mono's) is given the file and its Open button pressed
            var dialog = Ui.Field<OpenFileDialog>(form, "openFileDialog1");
            // The open dialog blocks inside importBtn_Click. This one-shot timer ticks within the
            // dialog's loop, fills the private file name box of the platform's FileDialog and
            // presses Open. DismissDialogs then closes the message box from the failed import.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) => {
                timer.Stop();
                var own = BindingFlags.NonPublic | BindingFlags.Instance;
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", own).GetValue(dialog)).Text = bad;
                ((Button)typeof(FileDialog).GetField("openSaveButton", own).GetValue(dialog)).PerformClick();
                DismissDialogs();
            };
            timer.Start();
            Call(form, "importBtn_Click", form, EventArgs.Empty);
            // The failed import leaves the list as it was, with one node.
            Assert.Single(tree.Nodes.Cast<TreeNode>());
            tree.SelectedNode = tree.Nodes[0];
            Call(form, "removeButton_Click", form, EventArgs.Empty);
            Assert.Empty(tree.Nodes);
            // After the last element is removed, the grid no longer holds a reference to it.
            Assert.Null(grid.SelectedObject);
        });
    }

    [Fact]
    public void EtsDialogTreeComesFromEtsNodeAndADoubleClickPicksTheGroup() {
        var root = new TreeNode("Project");
        // Node Names hold addresses, which the dialog uses to find nodes. Texts hold the number
        // and label. The children are added 10 first, then 3.
        var middle = root.Nodes.Add("0", "0 House").Nodes.Add("0/1", "1 Ground");
        middle.Nodes.Add("0/1/10", "10 Blind");
        middle.Nodes.Add("0/1/3", "3 Light");
        commonDefs.ets_node = root;
        try {
            Ui.Run(() => {
                var ets = new ETS(true);
                var tree = Ui.Field<TreeView>(ets, "treeView1");
                // The dialog shows the shared tree node itself, not a copy, and sorts its children
                // by number, so 3 comes before 10.
                Assert.Same(root, tree.Nodes[0]);
                Assert.Equal(new[] { "3 Light", "10 Blind" }, middle.Nodes.Cast<TreeNode>().Select(n => n.Text));
                var group = new KnxWriteGroup(true);
                var timer = new Timer { Interval = 100 };
                // The timer fires inside showEtsDialog's modal loop. The double-click handler
                // takes the node selected for the passed address and closes with OK, and the group
                // then holds that address.
                timer.Tick += (s, e) => { timer.Stop(); Call(ets, "treeView1_DoubleClick", ets, EventArgs.Empty); };
                timer.Start();
                Assert.Equal(DialogResult.OK, ets.showEtsDialog("0/1/3", group));
                Assert.Equal("0/1/3", group.ToString());
                // an invalid address typed, OK refused, the dialog closed: the group keeps its address
                timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) => {
                    timer.Stop();
                    // DismissDialogs runs before ok_btn_Click because the handler blocks on its
                    // own error box. The timer closes that box and then the dialog, which ends as
                    // Cancel.
                    Ui.Field<TextBox>(ets, "group_addr").Text = "1/2/x";
                    DismissDialogs();
                    Call(ets, "ok_btn_Click", ets, EventArgs.Empty);
                };
                timer.Start();
                Assert.Equal(DialogResult.Cancel, ets.showEtsDialog("0/1/3", group));
                Assert.Equal("0/1/3", group.ToString());
            });
        } finally {
            // Cleared so later tests do not see this tree in the shared commonDefs.
            commonDefs.ets_node = null;
        }
    }
}
