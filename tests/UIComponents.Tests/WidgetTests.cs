/*
 * Exercises widgets, system objects, functions and pages against an in-memory project document.
 * Each test builds on page, a Page (index 3) under a Function (index 2), and the constructor
 * resets commonDefs' static command table and privileges. Staged wires a component to delegates
 * that record every stage call in calls and find system objects in sys; Element appends
 * attribute-filled nodes to the page, and Sys creates and registers system objects. Tests set
 * properties and check the XML node, the recorded stage calls, a reload through init, export
 * numbering and undo/redo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using commComponents;
using commComponents.CustomAttributes;
using sysComponents;
using UIComponents;
using UndoMethods;
using Xunit;

public class WidgetTests {
    /// <summary>
    /// Each entry is the called function's name followed by its arguments, as Staged's first
    /// delegate records them.
    /// </summary>
    readonly List<object[]> calls = new List<object[]>();
    /// <summary>
    /// System objects made by Sys; Staged's lookup delegate returns those whose exact type matches.
    /// </summary>
    readonly List<object> sys = new List<object>();
    readonly XmlElement page;

    /// <summary>
    /// xUnit builds a new instance for every test, so page is fresh each time. The commonDefs
    /// statics are reset because groups and users added by one test would otherwise carry into the
    /// next.
    /// </summary>
    public WidgetTests() {
        var doc = new XmlDocument();
        // Function index 2 and Page index 3 reappear as the "2" and "3" arguments in the recorded
        // stage calls.
        doc.LoadXml("<Project><Function index='2' active='1' label='F'><Page index='3' label='P'/></Function></Project>");
        page = (XmlElement)doc.SelectSingleNode("//Page");
        commonDefs.commandDescs = new Dictionary<string, GenericCommandDesc>();
        commonDefs.privileges = new PrivilegesObj();
    }

    /// <summary>
    /// The third delegate writes res (7) into its ref argument and returns true, which is why
    /// UIBackGround's file row expects "7" at the stage. Command and status lookups always return
    /// empty lists.
    /// </summary>
    T Staged<T>(T c) where T : GenericComponent {
        int res = 7;
        c.initWithDelegate((f, a) => { calls.Add(new object[] { f }.Concat(a).ToArray()); return null; }, () => { },
            (string file, ref int r) => { r = res; return true; }, (t, s) => sys.Where(o => o.GetType() == t).ToList(),
            s => new List<GenericCommandDesc>(), s => new List<GenericStatusDesc>(), "/tmp");
        return c;
    }

    UIflashObj Widget(Type t) { return Staged((UIflashObj)Activator.CreateInstance(t)); }

    /// <summary>
    /// Defaults come first and later pairs of the same name replace them through SetAttribute, so
    /// Sys's index=9 wins over index=5. Pairs are split on spaces and only the part after the first
    /// '=' is kept, so values cannot contain spaces or '='.
    /// </summary>
    XmlElement Element(string name, string attrs) {
        var e = page.OwnerDocument.CreateElement(name);
        foreach (var kv in ("index=5 label=L posX=0 posY=0 scale=100 " + attrs).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            e.SetAttribute(kv.Split('=')[0], kv.Split('=')[1]);
        page.AppendChild(e);
        return e;
    }

    /// <summary>
    /// Index 9 is the value the schedule and weather rows refer to. init runs before the object
    /// joins sys, so it cannot find itself during init.
    /// </summary>
    SysGenericObj Sys(Type t, string attrs, string child = "") {
        var e = Element("S", "index=9 label=S " + attrs);
        e.InnerXml = child;
        var s = Staged((SysGenericObj)Activator.CreateInstance(t));
        s.init(e, "/tmp");
        sys.Add(s);
        return s;
    }

    /// <summary>
    /// The key must match exactly, but the text only has to appear in the value, so "//cam.local:"
    /// matches inside a longer image path.
    /// </summary>
    bool Sent(string key, string text) {
        return calls.Any(c => (string)c[0] == "TO_UI_setObjAttribute" && (string)c[1] == key && c[2].ToString().Contains(text));
    }

    /// <summary>
    /// Keeps each row in the theory's parameter order: type, property, value, XML attribute, XML
    /// text, stage key, stage text.
    /// </summary>
    static object[] W(Type t, string prop, object value, string attr, string xml, string uiKey, string uiText) {
        return new object[] { t, prop, value, attr, xml, uiKey, uiText };
    }

    /// <summary>
    /// The XML text is how each value is stored: the enum value Text becomes "1", and bool true
    /// becomes "1" or "True" depending on the widget. UIWeatherForecast's null is replaced in the
    /// test by a system object whose index 9 is what the XML holds.
    /// </summary>
    public static IEnumerable<object[]> Widgets() {
        yield return W(typeof(UIAnalogVal), "v_with_sign", true, "sign", "1", "sign", "1");
        yield return W(typeof(UIBackGround), "File", "/tmp/bg.png", "file", "/tmp/bg.png", "file", "7");
        yield return W(typeof(UIBlinds), "use_background", true, "use_background", "True", "use_backg", "True");
        yield return W(typeof(UICamera), "extaddress", "cam.local", "extaddress", "cam.local", "path_to_img", "//cam.local:");
        yield return W(typeof(UIChart), "show_bar", true, "show_bar", "1", "show_bar", "1");
        yield return W(typeof(UIComfort), "use_background", true, "use_background", "True", "use_backg", "True");
        yield return W(typeof(UIComfortCDZ), "use_background", true, "use_background", "True", "use_backg", "True");
        yield return W(typeof(UIGenericButton), "extra_label", "Hi", "extra_label", "Hi", "extra_label", "Hi");
        yield return W(typeof(UIGenericFeedback), "gr_type", UIGenericFeedbackGrType.Text, "gr_type", "1", "gr_type", "1");
        yield return W(typeof(UIGenericOnOff), "icon_off", "E001", "icon_for_off", "E001", "icon_for_off", "E001");
        yield return W(typeof(UILampada), "font_icon", "E010", "icon", "E010", "icon", "E010");
        yield return W(typeof(UILedRGB), "use_background", true, "use_background", "True", "use_backg", "True");
        yield return W(typeof(UIMeteo), "city", "Rome", "city", "Rome", "city", "Rome");
        yield return W(typeof(UIRoller), "gr_type", 3, "gr_type", "3", "gr_type", "3");
        yield return W(typeof(UIScenery), "font_size", 20, "font-size", "20", "font-size", "20");
        yield return W(typeof(UIScritta), "max_width", 300, "max_width", "300", "max-width", "300");
        yield return W(typeof(UIWeatherForecast), "sys_obj", null, "sys_obj_index", "9", "wind_ms", "True");
        yield return W(typeof(UIWeatherStation), "left_text", "N", "left_text", "N", "left_text", "N");
    }

    [Theory, MemberData(nameof(Widgets))]
    public void WidgetAddedToAPageKeepsASetValueInXmlStageAndReload(Type type, string prop, object value, string attr, string xml, string uiKey, string uiText) {
        var w = Widget(type);
        if (type == typeof(UIBackGround)) // adding one asks for the file in a dialog
            w.init(Element(w.getHtmlName(), "label=" + w.getDefaultLabel()), 3, 2);
        else
            Assert.True(w.initWithPage(page, 5));
        Assert.Equal(w.getHtmlName(), w.my_node.Name);
        Assert.Equal(w.getDefaultLabel(), w.Etichetta);

        // sys_obj needs a registered SysWeatherForecast; its wind_ms=True is what the stage is
        // expected to receive.
        if (type == typeof(UIWeatherForecast))
            value = Sys(typeof(SysWeatherForecast), "wind_ms=True");
        // Set by reflection so the real setter runs and both writes the XML and calls the stage.
        type.GetProperty(prop).SetValue(w, value);

        Assert.Equal(xml, ((XmlElement)w.my_node).GetAttribute(attr));
        Assert.True(Sent(uiKey, uiText));
        // A second widget loaded from the same node must read the value back. For the forecast row
        // that means finding the same system object again through sys.
        var again = Widget(type);
        again.init(w.my_node, 3, 2);
        Assert.Equal(value, type.GetProperty(prop).GetValue(again));
    }

    [Fact]
    public void EveryWidgetKindHasItsOwnElementNameAndMenuEntry() {
        // Only direct subclasses are counted, matching the 18 rows of Widgets.
        var kinds = typeof(UIflashObj).Assembly.GetTypes().Where(t => t.BaseType == typeof(UIflashObj)).ToList();
        Assert.Equal(18, kinds.Count);
        var names = new HashSet<string>();
        foreach (var t in kinds) {
            // Each widget kind has its own resource set, named after the type.
            var res = new ResourceManager("UIComponents.Resources." + t.Name, t.Assembly);
            string name = res.GetString("object_name_in_html");
            // VerifyName throws on a name that is not a valid XML name, so each name can serve as
            // an element name.
            Assert.Equal(XmlConvert.VerifyName(name), name);
            // Add returns false on a repeated name, and the name is shown as the failure message.
            Assert.True(names.Add(name), name);
            Assert.NotEmpty(res.GetString("object_description"));
            Assert.NotNull(res.GetObject("default_img") as Bitmap);
            // Exactly one priority attribute, declared on the type itself and not inherited.
            Assert.Single(t.GetCustomAttributes(typeof(UIComponentPriority), false));
        }
    }

    /// <summary>
    /// Communication objects are numbered from 0 in the order the expected attributes list them,
    /// with one object for each attribute. UIGenericFeedback's two addresses, "6/0/1;6/0/2", still
    /// give a single fb_comm_obj=0.
    /// </summary>
    public static IEnumerable<object[]> Exports() {
        yield return new object[] { typeof(UILampada), "acc_type=6 ETS_on_off_group=1/0/1 ETS_value_group=1/0/2 ETS_value_fb_group=1/0/3",
            "on_off_comm_obj=0 value_comm_obj=1 value_fb_comm_obj=2" };
        yield return new object[] { typeof(UIRoller), "ETS_move_group=2/0/1 ETS_stop_group=2/0/2 ETS_value_fb_group=2/0/3",
            "move_comm_obj=0 stop_comm_obj=1 value_fb_comm_obj=2" };
        yield return new object[] { typeof(UIBlinds), "ETS_move_group=2/1/1 ETS_value_set_group=2/1/2", "move_comm_obj=0 value_comm_obj=1" };
        yield return new object[] { typeof(UIComfort), "ETS_actual_temp_group=3/0/1 ETS_setpoint_temp_group=3/0/2",
            "actual_temp_comm_obj=0 setpoint_temp_comm_obj=1" };
        yield return new object[] { typeof(UIAnalogVal), "value_type=7 use_pop_up=True ETS_value_group=4/0/1 ETS_value_send_group=4/0/2",
            "value_comm_obj=0 value_send_comm_obj=1" };
        yield return new object[] { typeof(UIGenericOnOff), "ETS_on_off_group=5/0/1 ETS_on_off_fb_group=5/0/2", "on_off_comm_obj=0 on_off_fb_comm_obj=1" };
        yield return new object[] { typeof(UIGenericFeedback), "fb_group=6/0/1;6/0/2", "fb_comm_obj=0" };
        yield return new object[] { typeof(UIWeatherStation), "temp_group=7/0/1 wind_group=7/0/2", "temp_comm_obj=0 wind_comm_obj=1" };
    }

    [Theory, MemberData(nameof(Exports))]
    public void ExportLinksEachGroupToACommunicationObject(Type type, string attrs, string expected) {
        var w = Widget(type);
        // The element name "X" is arbitrary; init reads only its attributes.
        var node = Element("X", attrs);
        w.init(node, 3, 2);
        // Both collections start empty so the numbering begins at 0.
        var objects = new ArrayList();
        var groups = new Hashtable();

        Assert.True(w.generateCommunicationObj(node, objects, groups));

        foreach (var kv in expected.Split(' '))
            Assert.Equal(kv.Split('=')[1], node.GetAttribute(kv.Split('=')[0]));
        Assert.Equal(expected.Split(' ').Length, objects.Count);
    }

    [Fact]
    public void MovingAWidgetFromTheStageCanBeUndoneAndRedone() {
        var w = Widget(typeof(UIScritta));
        Assert.True(w.initWithPage(page, 5));
        // Cleared so the move below is the only step on the undo stack.
        UndoRedoManager.Instance().Clear();

        w.SetPositionFromInside(new Point(40, 50));
        Assert.Equal("40", w.my_node.Attributes["posX"].Value);
        // The move came from the stage itself, so no position call is sent back to it.
        Assert.DoesNotContain(calls, c => (string)c[0] == "TO_UI_setObjOfPageByIndexToPosition");

        // Undo restores (0,0) and this time tells the stage: function "2", page "3", the widget
        // key "name|5", then 0.
        UndoRedoManager.Instance().Undo();
        Assert.Equal(new Point(0, 0), w.Posizione);
        Assert.Equal("0", w.my_node.Attributes["posY"].Value);
        Assert.Contains(calls, c => (string)c[0] == "TO_UI_setObjOfPageByIndexToPosition" && (string)c[1] == "2" && (string)c[2] == "3"
            && (string)c[3] == w.my_node.Name + "|5" && (int)c[4] == 0);

        UndoRedoManager.Instance().Redo();
        Assert.Equal(new Point(40, 50), w.Posizione);
    }

    [Fact]
    public void AGridEditIsUndoneAndRedoneAndAPreviewValuePushesNothing() {
        var w = Widget(typeof(UIAnalogVal));
        Assert.True(w.initWithPage(page, 5));
        UndoRedoManager.Instance().Clear();
        // Browsable properties through TypeDescriptor, the same route a property grid takes.
        var grid = TypeDescriptor.GetProperties(w, new Attribute[] { BrowsableAttribute.Yes });

        grid["Scala"].SetValue(w, 150);
        // A single Undo below reverts the scale, which shows that setting v_value added no undo
        // step, and the calls after it carry no v_value push.
        grid["v_value"].SetValue(w, 0.0);
        UndoRedoManager.Instance().Undo();

        Assert.Equal("100", w.my_node.Attributes["scale"].Value);
        Assert.Equal(new object[] { "TO_UI_setScale", 100 }, calls.Last());
        UndoRedoManager.Instance().Redo();
        Assert.Equal(150, w.Scala);
        Assert.Equal(new object[] { "TO_UI_setScale", 150 }, calls.Last());
    }

    [Fact]
    public void PositionsLoadAlikeWithEitherDecimalMarkUnderAnEnglishCulture() {
        var w = Widget(typeof(UIScritta));
        // Under en-US, "12.7" and "3,9" both load by dropping their fraction, giving (12, 3), and
        // posX_p 1.5 gives 1. The thread's culture is restored in finally so later code on this
        // thread is unaffected.
        var saved = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
        try {
            w.init(Element("Scritta", "font-size=12 color=0,0,0 posX=12.7 posY=3,9 posX_p=1.5 posY_p=2"), 3, 2);
        } finally { System.Threading.Thread.CurrentThread.CurrentCulture = saved; }
        Assert.Equal(new Point(12, 3), w.Posizione);
        Assert.Equal(new Point(1, 2), w._position_p);
    }
    /// <summary>
    /// Rows: widget, its attributes, the schedule's system type and attributes, the widget
    /// attribute that must hold the schedule's main object index, the schedule's public Hashtable
    /// field, and the widget attribute whose object index must be a key in that table.
    /// </summary>
    public static IEnumerable<object[]> Schedules() {
        yield return new object[] { typeof(UILampada), "ETS_on_off_group=1/0/1 has_time_schedule=True chrono_type=0 chrono_index=9",
            typeof(SysChronoSwitch), "value_type=0", "chrono_main_comm_obj", "_switch_comm_objects", "on_off_comm_obj" };
        yield return new object[] { typeof(UIGenericOnOff), "ETS_on_off_group=5/0/1 has_time_schedule=True chrono_type=1 calendar_index=9",
            typeof(SysCalendarSwitch), "", "calendar_main_comm_obj", "_switch_comm_objects", "on_off_comm_obj" };
        yield return new object[] { typeof(UIBlinds), "ETS_value_set_group=2/1/2 has_time_schedule=True chrono_index=9",
            typeof(SysChronoSwitch), "value_type=2", "schedule_comm_obj", "_switch_comm_objects", "value_comm_obj" };
        yield return new object[] { typeof(UIRoller), "ETS_value_set_group=2/0/4 has_time_schedule=True chrono_index=9",
            typeof(SysChronoSwitch), "value_type=1", "schedule_comm_obj", "_switch_comm_objects", "value_comm_obj" };
        yield return new object[] { typeof(UIComfort), "ETS_setpoint_temp_group=3/0/2 use_chrono=True chrono_index=9",
            typeof(SysChronoTermo), "is_temperature=True", "chrono_main_comm_obj", "_termo_setpoint_comm_objects", "setpoint_temp_comm_obj" };
    }

    [Theory, MemberData(nameof(Schedules))]
    public void ExportJoinsTheWidgetToItsSchedule(Type type, string attrs, Type sysType, string sysAttrs, string mainAttr, string table, string linked) {
        var s = Sys(sysType, sysAttrs);
        var objects = new ArrayList();
        var groups = new Hashtable();
        // The schedule exports first into the same list and table, so its main object exists
        // before the widget links to it.
        Assert.True(s.generateCommunicationObj(s.my_node, objects, groups));
        var w = Widget(type);
        var node = Element("X", attrs);
        w.init(node, 3, 2);

        Assert.True(w.generateCommunicationObj(node, objects, groups));

        Assert.Equal(s._main_comm_object._index.ToString(), node.GetAttribute(mainAttr));
        // The link is checked by looking up the widget's own object index in the schedule's table.
        Assert.True(((Hashtable)sysType.GetField(table).GetValue(s)).ContainsKey(int.Parse(node.GetAttribute(linked))));
    }

    [Fact]
    public void FunctionLoadsStateAndRestrictionsAndRenamesOnTheStage() {
        // Known privileges: groups 1 and 2 and user 5.
        commonDefs.privileges.groups.Add(new GroupObj(1, "G1"));
        commonDefs.privileges.groups.Add(new GroupObj(2, "G2"));
        commonDefs.privileges.users.Add(new UserObj(5, "U5"));
        var node = (XmlElement)page.ParentNode;
        // Group ids come before '|' and user ids after it; 9 matches no group, so only group 2 and
        // user 5 load.
        node.SetAttribute("restrictions", "2,9|5");
        node.SetAttribute("pin_code", "1");
        var f = Staged(new Function_class());

        f.init(node);

        Assert.True(f.act);
        Assert.Equal(new[] { 2 }, f.restrictions.groups.Select(g => g.getId()));
        Assert.Equal(new[] { 5 }, f.restrictions.users.Select(u => u.getId()));
        // Assigning the loaded restrictions writes them back, now without the unknown 9.
        f.restrictions = f.restrictions;
        Assert.Equal("2|5", node.GetAttribute("restrictions"));
        f.pin_code = null;   // the PIN taken off
        Assert.False(node.HasAttribute("pin_code"));
        // A tree node is attached so the name setter also retitles it.
        f.tr_node = new TreeNode();
        f.name = "Living";
        Assert.Equal("Living", node.GetAttribute("label"));
        Assert.EndsWith(" - Living", f.tr_node.Text);
        Assert.Contains(calls, c => (string)c[0] == "TO_UI_setFunctionNameByIndex" && (string)c[1] == "2" && (string)c[2] == "Living");
    }

    [Fact]
    public void PageAddedToAFunctionGetsItsDefaultLabelAndKeepsItsRestrictions() {
        commonDefs.privileges.groups.Add(new GroupObj(1, "G1"));
        commonDefs.privileges.users.Add(new UserObj(5, "U5"));
        var p = Staged(new Pagina_class());

        // The page is added under the Function node, whose index 2 becomes m_funct_index.
        Assert.True(p.initWithFunction((XmlElement)page.ParentNode, 4));

        Assert.Equal("Page", p.my_node.Name);
        Assert.Equal(p.getDefaultLabel(), p.name);
        Assert.Equal(2, p.m_funct_index);
        // Group 1 and user 5 are stored as "1|5", the same layout a reload parses.
        p.restrictions = new PrivilegesObj { groups = { commonDefs.privileges.groups[0] }, users = { commonDefs.privileges.users[0] } };
        Assert.Equal("1|5", ((XmlElement)p.my_node).GetAttribute("restrictions"));
        var again = Staged(new Pagina_class());
        again.init(p.my_node, 2);
        Assert.Equal(1, again.restrictions.groups.Single().getId());
        Assert.Equal(5, again.restrictions.users.Single().getId());
    }

    [Fact]
    public void ChartSeriesAndAxesSurviveTheCloneTheirEditorsWorkOn() {
        // Registers a database system object holding variable v1, which the series below refers to
        // through database_index 9 and db_id v1.
        Sys(typeof(SysDatabase), "", "<DBVariable index='0' db_id='v1' name='Temp'/>");
        var chart = (UIChart)Widget(typeof(UIChart));
        var node = Element("udt_chart", "");
        // One series and one y axis whose custom range lies entirely below zero.
        node.InnerXml = "<Series><Serie index='0' label='T' line_color='1,2,3' show_dp='1' database_index='9' db_id='v1'/></Series>" +
            "<Y_axis_list><Axis index='0' label='Cold' custom_range='1' y_max='-5' y_min='-20'/></Y_axis_list>";
        chart.init(node, 3, 2);
        var serie = chart.series.Single();

        // Clone must give a separate object carrying the loaded values; show_dp='1' reads as true.
        var copy = UIflashObj.Clone(serie);
        Assert.NotSame(serie, copy);
        Assert.Equal("T", copy.label);
        Assert.True(copy.show_datapoint);
        // These three are copied over from the original so the written element can be compared
        // with the source as a whole.
        copy.line_color = serie.line_color;
        copy.database = serie.database;
        copy.variable = serie.variable;
        var e = node.OwnerDocument.CreateElement("Serie");
        copy.updateNode(ref e);

        // OuterXml comparison also requires the same attribute order as the source Serie.
        Assert.Equal(((XmlElement)node.FirstChild.FirstChild).OuterXml, e.OuterXml);
        var axis = UIflashObj.Clone(chart.y_axis.Single());   // a range below zero
        Assert.Equal(-20, axis.y_min);
        Assert.Equal(-5, axis.y_max);
    }
}
