/*
 * Reads each system device from XML and writes it back. Load builds a device, gives it delegates
 * and a folder, then runs init on one element. Reload passes the device's own my_node back through
 * Load, so each property set between the two calls must already be written into that node. Other
 * tests check that every device type carries a priority attribute and resources. They also cover
 * SysComp filling the shared privileges, licence and protection pins, SysEtsComp building
 * commonDefs.ets_node from export files, the licence check, and how the schedules and the RGB lamp
 * create communication objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using commComponents;
using commComponents.CustomAttributes;
using sysComponents;
using Xunit;

// One class: the devices share commonDefs' static state (privileges, ets_node).
public class SysComponentsTests {
    /// <summary>
    /// Passed to every device as its folder; the group address test writes its export files here.
    /// </summary>
    static readonly string dir = Path.Combine(Path.GetTempPath(), "sysComponentsTests");

    // As populateTree and AddSysNode do: delegates first, then init on the element.
    static T Load<T>(string xml) where T : SysGenericObj, new() {
        var doc = new XmlDocument();
        doc.LoadXml("<SysConfiguration>" + xml + "</SysConfiguration>");
        var o = new T();
        // The lookup returns an empty list, so no other device is found during init.
        o.initWithDelegate(null, () => { }, null, (t, s) => new List<object>(), null, null, dir);
        o.init(doc.DocumentElement.FirstChild, dir);
        return o;
    }

    static T Reload<T>(T o) where T : SysGenericObj, new() {
        // OuterXml is parsed into a new document, so only what the node holds carries over to the
        // new object.
        return Load<T>(o.my_node.OuterXml);
    }

    [Fact]
    public void SchedulesAreReadAndWrittenBack() {
        var cs = Load<SysChronoSwitch>("<ChronoSwitch index='3' label='Garden' value_type='2'/>");
        Assert.Equal(3, cs.index);
        Assert.Equal("Garden", cs.name);
        Assert.Equal(SysChronoSwitchValue.AUTO_BLINDS, cs.value_type);
        // The setters write into my_node at once; Reload sees nothing else.
        cs.value_type = SysChronoSwitchValue.RGBw;
        cs.name = "Porch";
        cs = Reload(cs);
        Assert.Equal(SysChronoSwitchValue.RGBw, cs.value_type);
        Assert.Equal("Porch", cs.name);

        // Attributes starting with ETS_ hold group addresses, and HasKNXGroup finds the one read
        // from them.
        var ct = Load<SysChronoTermo>("<ChronoTermo index='0' label='T' is_temperature='False' winter_interval='1' winter_min_temp='17.5' ETS_heat_cool_group='1/1/9'/>");
        Assert.False(ct._is_temperature);
        Assert.Equal(SysChronoTermo.SysChronoTermoTempInterval.h12, ct._winter_interval);
        Assert.Equal(17.5, ct._winter_min_temp);
        Assert.True(ct.HasKNXGroup("1/1/9"));
        ct.is_temperature = true;
        ct.use_custom_interval = true;
        ct.summer_interval = SysChronoTermo.SysChronoTermoTempInterval.h12;
        ct.summer_min_temp = 25.5;
        ct.heat_cool_group = new KnxReadGroup(true, "2/2/2");
        ct = Reload(ct);
        Assert.True(ct._is_temperature && ct._use_custom_interval);
        Assert.Equal(SysChronoTermo.SysChronoTermoTempInterval.h12, ct._summer_interval);
        Assert.Equal(25.5, ct._summer_min_temp);
        Assert.True(ct.HasKNXGroup("2/2/2"));
    }

    [Fact]
    public void LampSceneryAndForecastAreReadAndWrittenBack() {
        var rgb = Load<SysRGBLamp>("<RGBLamp index='1' label='Strip' rgb_type='2' ETS_r_group='1/2/3'/>");
        Assert.Equal(SysRGBLampType.RGBW, rgb.type);
        Assert.Equal("1/2/3", rgb.r_group.ToString());
        rgb.type = SysRGBLampType.RGB_3BYTE;
        // The leading asterisk is stored with the address and comes back as internal_use, while
        // r_group is kept beside it.
        rgb.color_group = new KnxWriteGroup(true, "*4/4/4");
        rgb = Reload(rgb);
        Assert.Equal(SysRGBLampType.RGB_3BYTE, rgb.type);
        Assert.True(rgb.color_group.internal_use);
        Assert.True(rgb.HasKNXGroup("4/4/4") && rgb.HasKNXGroup("1/2/3"));

        var sc = Load<SysScenery>("<Scenery index='0' label='Night' recordable='False' scene_number='5'/>");
        Assert.False(sc.recordable);
        Assert.Equal(5, sc.scene_number);
        sc.recordable = true;
        sc.scene_number = 70;
        sc = Reload(sc);
        Assert.True(sc.recordable);
        // 70 was set, but the reloaded scene number is 64.
        Assert.Equal(64, sc.scene_number);

        var wf = Load<SysWeatherForecast>("<WeatherForecast index='0' label='W' location='Rome' wind_ms='True'/>");
        Assert.True(wf.wind_ms);
        wf.wind_ms = false;
        wf.location = "Milan";
        wf = Reload(wf);
        Assert.False(wf.wind_ms);
        Assert.Equal("Milan", wf.location);
    }

    [Fact]
    public void DevicesWithSubElementListsAreReadAndWrittenBack() {
        var db = Load<SysDatabase>("<Database index='0' label='Log' storage_id='s1'><DBVariable index='0' db_id='a1' name='Temp' ETS_group='1/1/1' value_type='2'/></Database>");
        SysDBVariable v;
        // Variables are keyed by their db_id attribute.
        Assert.True(db.variables.TryGetValue("a1", out v));
        Assert.Equal("Temp", v.name);
        Assert.Equal(SysDBValueType.float_2byte, v.value_type);
        var added = new SysDBVariable { index = 1, name = "Power" };
        db.variable_list = new List<SysDBVariable> { v, added };
        db = Reload(db);
        Assert.Equal(new[] { "Power", "Temp" }, db.variables.Values.Select(x => x.name).OrderBy(x => x));
        // The added variable had no db_id. After the round trip its own _db_id is set and is the
        // key of its reloaded copy.
        Assert.Equal("Power", db.variables[added._db_id].name);

        var cdz = Load<SysCDZController>("<CDZController index='0' label='AC' ip_address='10.0.0.5'><CDZDevice index='4' name='Living' address='2'/></CDZController>");
        SysCDZDevice d;
        Assert.True(cdz.devices.TryGetValue(4, out d));
        Assert.Equal(2, d.address);
        cdz.device_list = new List<SysCDZDevice> { new SysCDZDevice { index = 7, name = "Bed" } };
        cdz.port = 1502;
        cdz = Reload(cdz);
        // The list replaces the devices, so only index 7 remains after reload.
        Assert.Equal(new[] { 7 }, cdz.devices.Keys);
        Assert.Equal(1502, cdz.port);

        var pbx = Load<SysPBX>("<PBX index='0' label='PBX' ip_address='10.0.0.9' port='5070'><IntercomAccount index='0' name='Door' username='101' password='x'/></PBX>");
        Assert.Equal("101", pbx.users[0].username);
        Assert.Equal("10.0.0.9", pbx.users[0].pbx_ip);
        // Accounts take the PBX's address and port. Changing ip_address updates existing accounts
        // at once, and an account added later gets it after reload.
        Assert.Equal(5070, pbx.users[0].pbx_port);
        pbx.ip_address = "10.0.0.10";
        Assert.Equal("10.0.0.10", pbx.users[0].pbx_ip);
        // A new list is assigned through the property, the path that stores it in the node.
        pbx.users = new List<SysIntercomAccount>(pbx.users) { new SysIntercomAccount { index = 1, username = "102" } };
        pbx.devices = new List<SysIntercomDevice> { new SysIntercomDevice { index = 0, name = "Gate" } };
        pbx = Reload(pbx);
        Assert.Equal(new[] { "101", "102" }, pbx.users.Select(u => u.username));
        Assert.Equal("10.0.0.10", pbx.users[1].pbx_ip);
        Assert.Equal("Gate", pbx.devices[0].name);
    }

    // Form1.Stage builds the add menu and the type table from these; Form1.AddCopyPaste reads GetAttributes()[0].
    [Fact]
    public void EveryDeviceTypeCarriesPriorityAndResources() {
        var asm = typeof(SysGenericObj).Assembly;
        var sys = new ResourceManager("sysComponents.Resources.SysComp", asm);
        Assert.Equal("System", sys.GetString("object_name_in_html"));
        Assert.NotNull(sys.GetString("object_description"));
        var names = new List<string>();
        var doc = new XmlDocument();
        var container = doc.AppendChild(doc.CreateElement("SysConfiguration"));
        // Only exported types deriving directly from SysGenericObj count as devices. Each needs
        // its own resource set named from its namespace and type, and its priority group needs
        // name, description and image entries in the SysComp resources.
        foreach (Type t in asm.GetExportedTypes().Where(t => t.BaseType == typeof(SysGenericObj))) {
            var prior = (UIComponentPriority)t.GetCustomAttributes(typeof(UIComponentPriority), false)[0];
            var res = new ResourceManager(t.Namespace + ".Resources." + t.Name, asm);
            Assert.NotNull(res.GetString("object_description"));
            Assert.NotNull(res.GetString("object_default_label"));
            Assert.IsType<Bitmap>(res.GetObject("default_img"));
            string g = "group_" + prior.group;
            // The group's name entry is itself the prefix of the key holding its description.
            Assert.NotNull(sys.GetString(sys.GetString(g + "_name") + "_description"));
            Assert.IsType<Bitmap>(sys.GetObject(g + "_img"));
            names.Add(res.GetString("object_name_in_html"));

            var o = (SysGenericObj)Activator.CreateInstance(t);
            o.initWithDelegate(null, () => { }, null, (x, s) => new List<object>(), null, null, dir);
            Assert.IsType<UIComponentPriority>(o.GetAttributes()[0]);
            // With index 2, the new node is named after the type's object_name_in_html, but it is
            // not attached to the container.
            Assert.True(o.initWithContainer((XmlElement)container, 2, dir));
            Assert.Equal(names.Last(), o.my_node.Name);
            Assert.Equal(2, o.index);
            Assert.Null(o.my_node.ParentNode);
        }
        // Exactly ten device types, each with its own element name, and none uses the name of the
        // system object itself.
        Assert.Equal(10, names.Count);
        Assert.Equal(names.Count, names.Distinct().Count());
        Assert.DoesNotContain("System", names);
    }

    [Fact]
    public void SysCompBuildsPrivilegesLicenceAndPins() {
        var doc = new XmlDocument();
        doc.LoadXml("<SysConfiguration license='4096' clients='3' server_type='1'>" +
            "<Privileges><User id='1' name='Ann'/><User id='2' name='Bob'/><Group id='5' name='Family' users_list='1|2'/></Privileges>" +
            "<ProtectionPin index='0' name='Safe' pin='1234'/><ProtectionPin index='3' name='Garage' pin='9'/></SysConfiguration>");
        var sys = new SysComp();
        sys.searchObjByType = (t, s) => new List<object>();
        sys.init(doc.DocumentElement, dir);
        // init fills the static commonDefs.privileges, whose node is the root element rather than
        // the Privileges child.
        Assert.Equal(new[] { "Ann", "Bob" }, commonDefs.privileges.users.Select(u => u.name));
        Assert.Equal(5, commonDefs.privileges.groups.Single().getId());
        Assert.Same(doc.DocumentElement, commonDefs.privileges.my_node);
        Assert.Equal(4096, sys.license.licenseNumber);
        Assert.Equal(3, sys.license.clientNumber);
        Assert.Equal(SysServerType.Micro, sys.server_type);
        // Pins keep their own index attributes, 0 and 3, not their list positions.
        Assert.Equal(new[] { 0, 3 }, sys._protection_pins.Select(p => p._index));
        Assert.Equal("Garage", sys._protection_pins[1].name);

        // Assigning the list rewrites the XML, so only one ProtectionPin element is left.
        sys.protection_pins = new List<SysProtectionPin> { sys._protection_pins[1] };
        Assert.Equal(1, doc.SelectNodes("/SysConfiguration/ProtectionPin").Count);
    }

    [Fact]
    public void LicenceDecidesOnlyForDevicesThatNeedOne() {
        var pbx = new SysPBX();
        // A device needing a licence decides by its flags. A device needing none, such as the
        // scenery, accepts even an empty licence.
        Assert.True(pbx.IsLicenseValid(new CfgLicense(CfgLicense.CfgLicenseType.UPSW1)));
        Assert.False(pbx.IsLicenseValid(new CfgLicense(CfgLicense.CfgLicenseType.UPSW11 | CfgLicense.CfgLicenseType.UPSW4)));
        Assert.True(new SysDatabase().IsLicenseValid(new CfgLicense(CfgLicense.CfgLicenseType.UPSW4)));
        Assert.True(new SysScenery().IsLicenseValid(new CfgLicense()));
    }

    [Fact]
    public void EtsCompBuildsTheGroupAddressTree() {
        Directory.CreateDirectory(dir);
        // Fields are separated by semicolons and may be quoted, so "Light; hall" keeps its
        // semicolon. Rows ending in /-/- and /- name main and middle groups.
        File.WriteAllLines(Path.Combine(dir, "prj.csv"), new[] {
            "\"Main\";\"Middle\";\"Sub\";\"Address\";\"Central\";\"Unfiltered\";\"Description\"",
            "\"House\";;;\"1/-/-\";\"\";\"\";\"\"",
            ";\"Ground\";;\"1/2/-\";\"\";\"\";\"\"",
            ";;\"Light; hall\";\"1/2/3\";\"\";\"\";\"\"",
            ";;\"Blind\";\"4/0/7\";\"\";\"\";\"\"" });
        var ets = Load<SysEtsComp>("<ETS index='0' label='E' file='prj.csv'/>");
        // Nodes.Find searches by Name, which holds the address. Text is the last address part plus
        // the label.
        TreeNode light = commonDefs.ets_node.Nodes.Find("1/2/3", true).Single();
        Assert.Equal("3 Light; hall", light.Text);
        Assert.Equal("2 Ground", light.Parent.Text);
        Assert.Equal("1 House", light.Parent.Parent.Text);
        Assert.Same(commonDefs.ets_node, light.Parent.Parent.Parent);
        TreeNode blind = commonDefs.ets_node.Nodes.Find("4/0/7", true).Single();
        // 4/0/7 has no rows for its main and middle groups, yet it is still placed under a middle
        // node named 4/0/-.
        Assert.Equal("4/0/-", blind.Parent.Name);

        File.WriteAllLines(Path.Combine(dir, "old.esf"), new[] {
            "Project", "House.Ground floor.1/2/3\tLight\tEIS 1 'Switching' (1 Bit)\tLow" });
        // Setting file rebuilds the tree at once. In this tab-separated format the first line
        // becomes the root text, and the dotted path gives the main and middle labels.
        ets.file = Path.Combine(dir, "old.esf");
        light = commonDefs.ets_node.Nodes.Find("1/2/3", true).Single();
        Assert.Equal("Project", commonDefs.ets_node.Text);
        Assert.Equal(new[] { "3 Light", "2 Ground floor", "1 House" }, new[] { light.Text, light.Parent.Text, light.Parent.Parent.Text });

        ets.file = "missing.csv";
        // A missing file leaves no tree at all.
        Assert.Null(commonDefs.ets_node);
    }

    // The exporter's order: the device's own objects, then the widgets fill its tables, then it
    // writes them out.
    [Fact]
    public void SchedulesWriteTheObjectsTheWidgetsAdded() {
        var objs = new ArrayList { new CommunicationObject(), new CommunicationObject() };
        var cs = Load<SysChronoSwitch>("<ChronoSwitch index='0' label='S' value_type='1'/>");
        XmlElement e = cs.my_node.OwnerDocument.CreateElement("ChronoSwitch");
        // The main object is appended after the two objects already present, so it gets index 2,
        // and its index is written to main_comm_obj.
        Assert.True(cs.generateCommunicationObj(e, objs, new Hashtable()));
        Assert.Equal(2, cs._main_comm_object._index);
        Assert.Equal(CommunicationObject.ObjFunctionType.logic_byte, cs._main_comm_object._funct_type);
        Assert.Equal("2", e.GetAttribute("main_comm_obj"));
        foreach (int i in new[] { 12, 4 })
            cs._switch_comm_objects.Add(i, new CommunicationObject { _index = i });
        cs.writeCollectedCommObjs(e);
        Assert.Equal("4,12", e.GetAttribute("switch_comm_objs"));

        var cal = Load<SysCalendarSwitch>("<CalendarSwitch index='0' label='C'/>");
        Assert.True(cal.generateCommunicationObj(e, objs, new Hashtable()));
        cal._switch_comm_objects.Add(9, new SysCalendarObject("Lamp", new CommunicationObject { _index = 9 }));
        cal.writeCollectedCommObjs(e);
        // Writing twice still leaves one CalendarItem, so each write replaces the earlier items.
        cal.writeCollectedCommObjs(e);
        XmlElement item = (XmlElement)e.SelectSingleNode("CalendarItem");
        Assert.Equal(1, e.SelectNodes("CalendarItem").Count);
        Assert.Equal("Lamp", item.GetAttribute("name"));
        Assert.Equal("9", item.GetAttribute("comm_obj"));
    }

    [Fact]
    public void RgbLampLinksTheGroupsOfItsType() {
        // With rgb_type 1 only the color group is linked: it gets an rgb_3byte object and an ets
        // entry. The r group gets neither, and r_comm_obj is not written.
        var rgb = Load<SysRGBLamp>("<RGBLamp index='0' label='L' rgb_type='1' ETS_color_group='1/1/1' ETS_r_group='1/1/2'/>");
        var objs = new ArrayList();
        var ets = new Hashtable();
        XmlElement e = rgb.my_node.OwnerDocument.CreateElement("RGBLamp");
        Assert.True(rgb.generateCommunicationObj(e, objs, ets));
        Assert.Equal("1", e.GetAttribute("rgb_data_type"));
        Assert.Equal(CommunicationObject.ObjFunctionType.rgb_3byte, ((CommunicationObject)objs[int.Parse(e.GetAttribute("color_comm_obj"))])._funct_type);
        Assert.False(e.HasAttribute("r_comm_obj"));
        Assert.True(ets.ContainsKey("1/1/1") && !ets.ContainsKey("1/1/2"));
        Assert.Equal(CommunicationObject.ObjFunctionType.rgb_on_off, rgb._main_comm_object._funct_type);
        Assert.Equal(rgb._main_comm_object._index.ToString(), e.GetAttribute("main_comm_obj"));
        Assert.NotNull(rgb._actual_color_comm_object);
    }
}
