/*
 * Builds a chart component from its XML configuration and keeps that XML, the live UI and the
 * property grid in step. init rebuilds the x-axis, y-axis and series lists from the X_axis_list,
 * Y_axis_list and Series child elements, then reads the show_bar and data_interval attributes.
 * AdditionalInitToXmlElem gives a new chart default attributes and one x and one y axis. The
 * show_bar and interval setters write the backing node, forward the value through proxy_call and
 * refresh grid visibility. UIChartAxis holds one axis, reads and writes its own Axis element,
 * checks its range bounds, and shows the range fields only for a y axis with a custom range.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

using System.Drawing.Design;
using System.Reflection;
using System.ComponentModel;
using System.Runtime.Serialization;
using commComponents;
using commComponents.GlobalizedPropertyGrid;
using commComponents.CustomAttributes;
using sysComponents;
using Newtonsoft.Json;

namespace UIComponents
{
    /// <summary>
    /// Chart component
    /// </summary>
    [UIComponentPriority(30, 11)] //intialization order
    public class UIChart : UIflashObj
    {
        /// <summary>
        /// Y Axis
        /// </summary>
        private List<UIChartAxis> _y_axis;
        /// <summary>
        /// X Axis
        /// </summary>
        private List<UIChartAxis> _x_axis;
        /// <summary>
        /// Chart Series
        /// </summary>
        private List<UIChartSerie> _series;
        /// <summary>
        /// If true show a set of bars and interval property is ignored
        /// </summary>
        private bool _show_bar;
        /// <summary>
        /// Minimume read interval in case of Series with sampling mode
        /// </summary>
        private UIChartInterval _interval;


        /// <summary>
        /// Inits the chart
        /// </summary>
        /// <param name="XmlCfg"></param>
        /// <param name="page_index"></param>
        /// <param name="funct_index"></param>
        public override void init(XmlNode XmlCfg, int page_index, int funct_index)
        {
            // Base configuration is read first. The three lists below are created anew on every
            // call, so calling init again discards earlier axes and series. show_bar is true only
            // for the text "True" or "1", and a missing data_interval defaults to day.
            base.init(XmlCfg, page_index, funct_index);

            //load x_axis
            _x_axis = new List<UIChartAxis>();
            // The XmlNode indexer returns the first child element with that name, or null. A
            // missing list leaves the axis list empty, and children not named Axis are skipped.
            XmlNode x_axis_child = XmlCfg["X_axis_list"];
            if(x_axis_child!=null)
                foreach (XmlNode node in x_axis_child.ChildNodes)
                    if (node.Name == "Axis")
                    {
                        // The axis keeps this chart as its parent. Its init reads the node's own
                        // type attribute, defaulting to y, so membership in X_axis_list does not
                        // by itself make an axis an x axis.
                        UIChartAxis a = new UIChartAxis(this);
                        a.init(node);
                        _x_axis.Add(a);
                    }

            //load y_axis
            _y_axis = new List<UIChartAxis>();
            XmlNode y_axis_child = XmlCfg["Y_axis_list"];
            if (y_axis_child != null)
                foreach (XmlNode node in y_axis_child.ChildNodes)
                    if (node.Name == "Axis")
                    {
                        // Same loading as for the x list. An Axis node here that carries type x
                        // still becomes an x-type axis, because the type comes from the node.
                        UIChartAxis a = new UIChartAxis(this);
                        a.init(node);
                        _y_axis.Add(a);
                    }

            //load series
            _series = new List<UIChartSerie>();
            XmlNode series_child = XmlCfg["Series"];
            if(series_child!=null)
            foreach (XmlNode node in series_child.ChildNodes)
                if (node.Name == "Serie")
                {
                    // Each serie is created with this chart as owner. Only children named Serie
                    // are loaded.
                    UIChartSerie a = new UIChartSerie(this);
                    // The chart's object lookup is handed to the serie before its init runs, so it
                    // is already set while the serie parses its node.
                    a.searchObjByType = searchObjByType;
                    a.init(node);
                    _series.Add(a);
                }

            //get show_bar
            if (XmlCfg.Attributes["show_bar"] != null)
                _show_bar = XmlCfg.Attributes["show_bar"].Value == "True" || XmlCfg.Attributes["show_bar"].Value == "1";
            else
                _show_bar = false;

            //get interval
            if (XmlCfg.Attributes["data_interval"] != null)
                _interval = (UIChartInterval)int.Parse(XmlCfg.Attributes["data_interval"].Value);
                else
                _interval = UIChartInterval.day;
        }

        /// <summary>
        /// Prepares the XML for a newly placed chart. It sets theme 100, position 30,30 and
        /// show_bar 0. It replaces both axis lists with a single index-0 axis each: an x axis
        /// labelled "Date and Time" and a y axis labelled "Axis". Each list is serialized into its
        /// container element, and the method always returns true.
        /// </summary>
        public override bool AdditionalInitToXmlElem(ref XmlElement elem)
        {
            elem.SetAttribute("theme", "100");

            elem.SetAttribute("posX", "30");
            elem.SetAttribute("posY", "30");

            elem.SetAttribute("show_bar", "0");

            //create X and Y Axis
            _x_axis = new List<UIChartAxis>();
            _x_axis.Add(new UIChartAxis(0, "Date and Time", UIChartAxisType.x, this));
            _y_axis = new List<UIChartAxis>();
            _y_axis.Add(new UIChartAxis(0, "Axis", UIChartAxisType.y, this));


            XmlDocument doc = elem.OwnerDocument;
            // An existing X_axis_list element is reused; otherwise one is created and appended to
            // the chart element.
            XmlNode xaxis_list = elem["X_axis_list"];
            if (xaxis_list == null)
            {
                xaxis_list = doc.CreateElement("X_axis_list");
                elem.AppendChild(xaxis_list);
            }
            // XmlElement.RemoveAll drops every child and attribute of the list, so the element
            // afterwards holds only the default axis written below.
            xaxis_list.RemoveAll();
            UIChartAxis a = _x_axis[0];
            XmlElement axis_elem = doc.CreateElement("Axis");
            // updateNode writes index, label, numeric type, custom_range and the show flags. The
            // bounds are written only when custom_range is set, which is not the case for a
            // freshly built axis.
            a.updateNode(ref axis_elem);
            xaxis_list.AppendChild(axis_elem);

            XmlNode yaxis_list = elem["Y_axis_list"];
            if (yaxis_list == null)
            {
                yaxis_list = doc.CreateElement("Y_axis_list");
                elem.AppendChild(yaxis_list);
            }
            // The Y_axis_list is cleared and refilled exactly like the x list.
            yaxis_list.RemoveAll();
            a = _y_axis[0];
            axis_elem = doc.CreateElement("Axis");
            a.updateNode(ref axis_elem);
            yaxis_list.AppendChild(axis_elem);

            return true;
        }

        /// <summary>
        /// Refresh the property grid
        /// </summary>
        public override void updatePropertyEditorWhenSelected()
        {
            // After the base refresh, the Scala property is forced visible. The private flag of
            // its BrowsableAttribute, named by Utilities.BrowsableField, is set through
            // reflection.
            base.updatePropertyEditorWhenSelected();

            PropertyDescriptor pr_desc = TypeDescriptor.GetProperties(this)["Scala"];
            BrowsableAttribute pr_brows = (BrowsableAttribute)pr_desc.Attributes[typeof(BrowsableAttribute)];
            FieldInfo pr_ro_brows = pr_brows.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
            pr_ro_brows.SetValue(pr_brows, true);

            // The interval property's visibility depends on show_bar, so it is recomputed each
            // time the chart is selected.
            UpdatePropertyGridVisibleItems();
        }

        #region propertygrid dinamically visible items control
        /// <summary>
        /// interval is browsable only while show_bar is false, matching the rule that bars ignore
        /// the interval. For example, with show_bar true the interval row disappears after
        /// propEditorRefresh redraws the grid.
        /// </summary>
        private void UpdatePropertyGridVisibleItems()
        {
            //scala
            PropertyDescriptor show_scale_pr = TypeDescriptor.GetProperties(this)["interval"];
            BrowsableAttribute bas = (BrowsableAttribute)show_scale_pr.Attributes[typeof(BrowsableAttribute)];
            FieldInfo pr_ro_ip = bas.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.IgnoreCase | BindingFlags.NonPublic | BindingFlags.Instance);
            pr_ro_ip.SetValue(bas, !_show_bar);
            propEditorRefresh();
        }
        #endregion

        /// <summary>
        /// Charts report no pin-code support.
        /// </summary>
        public override bool SupportPinCode()
        {
            return false;
        }


        #region Properties
        /// <summary>
        /// X Axis
        /// </summary>
        [Browsable(true)]
        [IgnoreSetUndo]
        [Editor(typeof(UIChartXAxisCollectionEditor), typeof(UITypeEditor))]
        [PropertyOrderAttribute(50)]
        public List<UIChartAxis> x_axis
        {
            get { return _x_axis; }
            set { _x_axis = value; }
        }

        /// <summary>
        /// Y Axis
        /// </summary>
        [Browsable(true)]
        [PropertyOrderAttribute(51)]
        [IgnoreSetUndo]
        [Editor(typeof(UIChartYAxisCollectionEditor), typeof(UITypeEditor))]
        public List<UIChartAxis> y_axis
        {
            get { return _y_axis; }
            set { _y_axis = value; }
        }

        /// <summary>
        /// Chart Series
        /// </summary>
        [Browsable(true)]
        [IgnoreSetUndo]
        [Editor(typeof(UIChartSeriesCollectionEditor), typeof(UITypeEditor))]
        [PropertyOrderAttribute(52)]
        public List<UIChartSerie> series
        {
            get { return _series; }
            set { _series = value; }
        }

        /// <summary>
        /// If true show a set of bars and interval property is ignored
        /// </summary>
        [Browsable(true)]
        [PropertyOrderAttribute(60)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool show_bar
        {
            get { return _show_bar; }

            set
            {
                // The field is updated first, then the node attribute ("1" or "0", which init also
                // accepts), then the UI via proxy_call. Finally the grid is refreshed so interval
                // hides or shows at once.
                _show_bar = value;
                ((XmlElement)my_node).SetAttribute("show_bar", _show_bar ? "1" : "0");
                proxy_call("TO_UI_setObjAttribute", new object[] { "show_bar", _show_bar ? "1" : "0" });
                UpdatePropertyGridVisibleItems();
            }
        }

        /// <summary>
        /// Minimume read interval in case of Series with sampling mode
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(MyEnumExpandableConverter))]
        [PropertyOrderAttribute(61)]
        public UIChartInterval interval
        {
            get { return _interval; }

            set
            {
                _interval = value;
                // The enum is stored as its integer value; a member whose numeric value is 3 is
                // written as "3". init reads it back with int.Parse and a cast.
                String s = ((int)value).ToString();
                ((XmlElement)my_node).SetAttribute("data_interval", s);
                // The interval setter changes no visibility, so it does not refresh the grid.
                proxy_call("TO_UI_setObjAttribute", new object[] { "data_interval", s });

            }
        }
        #endregion

    }

    /// <summary>
    /// One chart axis as edited in the property grid and stored as an Axis XML element. Its type
    /// decides whether the custom range fields can appear.
    /// </summary>
    public class UIChartAxis: GlobalizedObject
    {
        private int _index;
        private UIChartAxisType _type;
        private string _label;
        private bool _show_label;
        private bool _show_grids;
        /// <summary>
        /// The back-reference to the owning chart is kept out of Json output.
        /// </summary>
        [JsonIgnore]
        private UIChart _parent;

        private bool _custom_range;
        /// <summary>
        /// Range bounds and step, used only when _custom_range is set. The setters check them
        /// against each other, while init assigns the fields directly without those checks.
        /// </summary>
        private double _y_min, _y_max, _y_step;
        [JsonIgnore]
        private bool _deserializing;

        /// <summary>
        /// Json.NET calls this before it assigns any members, which lets y_max be set before y_min
        /// holds its final value.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializingAxis(StreamingContext context)
        {
            _deserializing = true;
        }

        [OnDeserialized]
        private void OnDeserializedAxis(StreamingContext context)
        {
            _deserializing = false;
        }
        
        /// <summary>
        /// Defaults for an axis built without arguments: labels and grids shown, y type, index 0,
        /// and no parent.
        /// </summary>
        public UIChartAxis() : base()
        {
            _show_label = _show_grids = true;
            _type = UIChartAxisType.y;
        }

        public UIChartAxis(UIChart par) : base()
        {
            _parent = par;
            _show_label = _show_grids = true;
            _type = UIChartAxisType.y;
        }

        /// <summary>
        /// Sets only the index; the parent stays null.
        /// </summary>
        public UIChartAxis(int ind)
        {
            _index = ind;
            _show_label = _show_grids = true;
            _type = UIChartAxisType.y;
        }

        /// <summary>
        /// Used by AdditionalInitToXmlElem to build the default axes with an explicit type and
        /// label.
        /// </summary>
        public UIChartAxis(int ind, string name, UIChartAxisType t, UIChart par)
        {
            _parent = par;
            _index = ind;
            _label = name;
            _type = t;
            _show_label = _show_grids = true;
        }

        public void init(XmlNode node)
        {
            XmlElement element = (XmlElement)node;
            // index is required. GetAttribute returns an empty string for a missing attribute, and
            // int.Parse then throws FormatException.
            _index = int.Parse(element.GetAttribute("index"));
            _label = element.GetAttribute("label");
            if (node.Attributes["type"] != null)
                _type = (UIChartAxisType)int.Parse(element.GetAttribute("type"));
            else
                _type = UIChartAxisType.y;
            // Only "1" or "True" turn the flags on. A missing attribute gives false, unlike the
            // constructors, which default both flags to true.
            _show_label = element.GetAttribute("show_label") == "1" || element.GetAttribute("show_label") == "True";
            _show_grids = element.GetAttribute("show_grids") == "1" || element.GetAttribute("show_grids") == "True";
            
            // The range is read only when custom_range exists. The bounds are assigned to the
            // fields, bypassing the setter checks, so y_min greater than y_max can be loaded from
            // XML. Without the attribute, the range fields keep their prior values.
            if(node.Attributes["custom_range"]!=null)
            {
                _custom_range = element.GetAttribute("custom_range") == "1" || element.GetAttribute("custom_range") == "True";

                if (node.Attributes["y_max"] != null)
                    _y_max = double.Parse(element.GetAttribute("y_max"));
                if (node.Attributes["y_min"] != null)
                    _y_min = double.Parse(element.GetAttribute("y_min"));
                if (node.Attributes["y_step"] != null)
                    _y_step = double.Parse(element.GetAttribute("y_step"));
            }

            // Visibility is recomputed here because type and custom_range are only known after
            // parsing.
            UpdatePropertyGridVisibleItems();
        }

        public void updateNode(ref XmlElement node)
        {
            node.SetAttribute("index", _index.ToString());
            node.SetAttribute("label", _label);
            node.SetAttribute("type", ((int)_type).ToString());

            // custom_range is written with bool.ToString ("True" or "False"), which init accepts.
            // The bounds use double.ToString and are read back with double.Parse, both following
            // the current culture.
            node.SetAttribute("custom_range", _custom_range.ToString());
            if (_custom_range)
            {
                node.SetAttribute("y_min", _y_min.ToString());
                node.SetAttribute("y_max", _y_max.ToString());
                node.SetAttribute("y_step", _y_step.ToString());
            }
            node.SetAttribute("show_label", _show_label ? "1" : "0");
            node.SetAttribute("show_grids", _show_grids ? "1" : "0");
        }

        #region propertygrid dinamically visible items control
        /// <summary>
        /// custom_range is browsable only on y axes. y_min, y_max and y_step also need custom_range
        /// to be on. For example, an x axis with custom_range true still hides all four fields.
        /// </summary>
        private void UpdatePropertyGridVisibleItems()
        {
            //custom_range
            PropertyDescriptor show_scale_pr = TypeDescriptor.GetProperties(this)["custom_range"];
            BrowsableAttribute bas = (BrowsableAttribute)show_scale_pr.Attributes[typeof(BrowsableAttribute)];
            FieldInfo pr_ro_ip = bas.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.IgnoreCase | BindingFlags.NonPublic | BindingFlags.Instance);
            pr_ro_ip.SetValue(bas, _type == UIChartAxisType.y);

            //y_min
            show_scale_pr = TypeDescriptor.GetProperties(this)["y_min"];
            bas = (BrowsableAttribute)show_scale_pr.Attributes[typeof(BrowsableAttribute)];
            pr_ro_ip = bas.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.IgnoreCase | BindingFlags.NonPublic | BindingFlags.Instance);
            pr_ro_ip.SetValue(bas, _type == UIChartAxisType.y && _custom_range);

            //y_max
            show_scale_pr = TypeDescriptor.GetProperties(this)["y_max"];
            bas = (BrowsableAttribute)show_scale_pr.Attributes[typeof(BrowsableAttribute)];
            pr_ro_ip = bas.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.IgnoreCase | BindingFlags.NonPublic | BindingFlags.Instance);
            pr_ro_ip.SetValue(bas, _type == UIChartAxisType.y && _custom_range);

            //y_step
            show_scale_pr = TypeDescriptor.GetProperties(this)["y_step"];
            bas = (BrowsableAttribute)show_scale_pr.Attributes[typeof(BrowsableAttribute)];
            pr_ro_ip = bas.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.IgnoreCase | BindingFlags.NonPublic | BindingFlags.Instance);
            pr_ro_ip.SetValue(bas, _type == UIChartAxisType.y && _custom_range);
        }
        #endregion


        #region Properties
        /// <summary>
        /// Axis index
        /// </summary>
        [Browsable(false)]
        [PropertyOrderAttribute(1)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// Axis type: x or y
        /// </summary>
        [Browsable(false)]
        [PropertyOrderAttribute(2)]
        [TypeConverter(typeof(MyEnumExpandableConverter))]
        public UIChartAxisType type
        {
            // Changing type here does not rerun the visibility update; that happens only in init
            // and in the custom_range setter.
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Text label
        /// </summary>
        [Browsable(true)]
        [PropertyOrderAttribute(3)]
        public string label
        {
            get { return _label; }
            set { _label = value; }
        }

        /// <summary>
        /// If true show axis label
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(MyBoolConverter))]
        [PropertyOrderAttribute(4)]
        public bool show_label
        {
            get { return _show_label; }
            set { _show_label = value; }
        }

        /// <summary>
        /// If true shows the axis grids
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(MyBoolConverter))]
        [PropertyOrderAttribute(9)]
        public bool show_grids
        {
            get { return _show_grids; }
            set { _show_grids = value; }
        }

        /// <summary>
        /// If true enables the custom range
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(MyBoolConverter))]
        [PropertyOrderAttribute(14)]
        public bool custom_range
        {
            get { return _custom_range; }
            // Turning the range on or off immediately shows or hides the three bound fields.
            set { _custom_range = value; UpdatePropertyGridVisibleItems(); }
        }

        /// <summary>
        /// Range max value
        /// </summary>
        [Browsable(true)]
        [PropertyOrderAttribute(15)]
        [JsonProperty(Order = 1)]
        public double y_max
        {
            get { return _y_max; }
            set
            {
                // A maximum below the current minimum throws FormatException unless deserializing.
                // With y_min 10, setting y_max to 5 throws, while 10 is accepted.
                if (!_deserializing && _y_min > value)
                    throw new System.FormatException();
                    else
                _y_max = value;
            }
        }

        /// <summary>
        /// Range min value
        /// </summary>
        [Browsable(true)]
        [PropertyOrderAttribute(16)]
        [JsonProperty(Order = 2)]
        public double y_min
        {
            get { return _y_min; }
            set
            {
                // A minimum above the current maximum throws. On a new axis y_max is 0, so setting
                // y_min to 5 throws until y_max is raised first.
                if (value > _y_max)
                    throw new System.FormatException();
                else
                    _y_min = value;
            }
        }

        /// <summary>
        /// Y step
        /// </summary>
        [Browsable(true)]
        [PropertyOrderAttribute(18)]
        public double y_step
        {
            get { return _y_step; }
            set
            {
                // The step must be smaller than the span, but only when the span is positive. With
                // min 0 and max 100, a step of 100 throws and 99.5 passes. If max equals min, any
                // step is accepted.
                if (value >= _y_max - _y_min && _y_max > _y_min)
                    throw new System.FormatException();
                else
                    _y_step = value;
            }
        }

        /// <summary>
        /// Parent group container
        /// </summary>
        [Browsable(false)]
        [PropertyOrderAttribute(40)]
        [JsonIgnore]
        public UIChart parent
        {
            // The owning chart, set by the constructors that take a UIChart. It stays null for the
            // other two.
            get { return _parent; }
            set { _parent = value; }
        }

        #endregion
    }

}
