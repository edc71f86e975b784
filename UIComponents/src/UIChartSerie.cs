/*
 * Holds one chart series, which is read from and written back to XML attributes and linked to a
 * SysDatabase and one of its variables, plus three modal property-grid editors for a UIChart's X
 * axes, Y axes and series. Each editor works on clones of the current items in a
 * MyCollectionEditorForm. On OK it rebuilds the matching child list under the chart's XML node and
 * sends that list's OuterXml through proxy_call. Undo-stack save and restore calls bracket both
 * the form setup and the dialog. UIChartSerie.init needs searchObjByType assigned first, because
 * it calls the delegate with no null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using commComponents;
using sysComponents;
using commComponents.GlobalizedPropertyGrid;
using System.ComponentModel;
using Newtonsoft.Json;
using System.Drawing.Design;
using System.Windows.Forms;
using commComponents.ModColorDialog;

namespace UIComponents
{
    /// <summary>
    /// Contains a serie for a UIChart
    /// </summary>
    public class UIChartSerie : GlobalizedObject
    {
        #region private fields
        private int _index;              
        private string _label;              
        [JsonIgnore]
        private MyColor _line_color;
        [JsonIgnore]
        private SysDatabase _database;
        /// <summary>
        /// Index of the linked SysDatabase as read from XML, or -1 when the attribute is absent;
        /// init uses it only to find the database.
        /// </summary>
        private int _database_index;
        [JsonIgnore]
        private SysDBVariable _variable;
        /// <summary>
        /// Key into the database's variables map; an empty string means no variable is linked, and
        /// the variable setter keeps it in step with _variable.
        /// </summary>
        private string _value_id_db;
        [JsonIgnore]
        private UIChart _parent;

        private bool _show_datapoint;
        /// <summary>
        /// Delegate that init calls to list every SysDatabase object; the series editor copies the
        /// chart's delegate onto each clone it builds.
        /// </summary>
        [JsonIgnore]
        public commComponents.d_searchObjByType searchObjByType;
        #endregion

        #region constructor
        public UIChartSerie()
        {
            
            // The constructors default to the colour 20,74,129, while init falls back to 255,0,0
            // when the XML has no line_color attribute.
            _line_color = new MyColor("20,74,129");
        }

        public UIChartSerie(UIChart par)
        {
            _parent = par;
           
            _line_color = new MyColor("20,74,129");
        }

        public UIChartSerie(int ind)
        {
            _index = ind;
           
            _line_color = new MyColor("20,74,129");
        }

        public UIChartSerie(int ind, string name, UIChartSerieType t, UIChart par)
        {
            _parent = par;
            _index = ind;
            _label = name;
           
            _line_color = new MyColor("20,74,129");
        }
        #endregion

        /// <summary>
        /// Create a UIChartSerie from Xml
        /// </summary>
        /// <param name="node"></param>
        public void init(XmlNode node)
        {
            // The cast throws InvalidCastException unless the node is an XmlElement.
            XmlElement e = (XmlElement)node;

            // GetAttribute returns an empty string for a missing attribute, so a node without
            // "index" makes int.Parse throw a FormatException.
            _index = int.Parse(e.GetAttribute("index"));
            _label = e.GetAttribute("label");

            if (node.Attributes["line_color"] != null)
            {
                _line_color = new MyColor(e.GetAttribute("line_color"));
            }
            else//default
            {
                _line_color = new MyColor("255,0,0");
            }

            // With no database_index attribute the value becomes -1, so the lookup below matches
            // only a database whose index is also -1.
            if (node.Attributes["database_index"] != null)
            {
                _database_index = int.Parse(node.Attributes["database_index"].Value);
            }
            else
            {
                _database_index = -1;
            }

            // Each returned object is cast to SysDatabase, and the first one whose index matches
            // wins; if none matches, _database keeps whatever value it had before init.
            List<object> result = searchObjByType(typeof(SysDatabase),true);
            foreach (SysDatabase dbase in result)
            {
                if (dbase.index == _database_index)
                {
                    _database = dbase;
                    break;
                }
            }

            if (node.Attributes["db_id"] != null)
            {
                _value_id_db = node.Attributes["db_id"].Value;
            }
            else
            {
                _value_id_db = "";
            }

            // With no database found, _variable is left unchanged; otherwise TryGetValue sets it
            // to the entry or, for a missing key, to its default.
            if (_database != null)
            {
                _database.variables.TryGetValue(_value_id_db, out _variable);
            }


            _show_datapoint = false;
            // Only the exact strings "1" and "True" turn data points on; for example, "true" or
            // "yes" leave it false.
            if (node.Attributes["show_dp"] != null)
            {
                if (e.GetAttribute("show_dp") == "1" || e.GetAttribute("show_dp") == "True")
                {
                    _show_datapoint = true;
                }
            }
            
        }

        /// <summary>
        /// Update XmlElement node with this serie
        /// </summary>
        /// <param name="node"></param>
        public void updateNode(ref XmlElement node)
        {
            // Writes the attributes that init reads back; show_dp is written as "1"/"0", which
            // init accepts as true/false.
            node.SetAttribute("index", _index.ToString());
            node.SetAttribute("label", _label);
            node.SetAttribute("line_color", _line_color.ToString());
            node.SetAttribute("show_dp", _show_datapoint ? "1":"0");

            // database_index is omitted when no database is linked, so a later init reloads it as
            // -1.
            if (_database != null)
            {
                node.SetAttribute("database_index", _database._index.ToString());
            }

            // The variable is looked up again by _value_id_db before writing, so db_id is taken
            // from the current map entry. If the key is gone, _variable becomes null and no db_id
            // is written.
            if (_value_id_db != "" && _database != null)
            {
                _database.variables.TryGetValue(_value_id_db, out _variable);

                if (_variable != null)
                {
                    node.SetAttribute("db_id", _variable._db_id.ToString());
                }
            }
            
        }

        #region properties

        #region data
        [
        Browsable(false),
        PropertyOrder(1)
        ]
        public Int32 index
        {
            get { return _index; }
            set { _index = value; }                               
        }

        [
        Browsable(true),
        PropertyOrder(2)
        ]
        public string label
        {
            get { return _label; }
            set { _label = value; }                               
        }


        [JsonIgnore]
        [DefaultValue(typeof(MyColor), "255,0,0"),
        Browsable(true),
        PropertyOrder(5),
        Editor(typeof(MyColorEditor), typeof(UITypeEditor))]
        public MyColor line_color
        {
            get { return _line_color; }
            set { _line_color = value; }                               
        }
                     
        /// <summary>
        /// Hidden from the property grid, so it is changed only through XML (show_dp) or code.
        /// </summary>
        [
        Browsable(false),        
        TypeConverter(typeof(MyBoolConverter)),
        PropertyOrder(8)
        ]
        public Boolean show_datapoint
        {
            get { return _show_datapoint; }
            set { _show_datapoint = value; }                               
        }
 

        /// <summary>
        /// Setting the database does not clear or re-check the current variable or _value_id_db.
        /// </summary>
        [TypeConverter(typeof(UIDatabaseConverter)), 
        Browsable(true),
        JsonIgnore,
        PropertyOrder(9)
        ]
        public SysDatabase database
        {
            get { return _database; }
            set { _database = value; }                               
        }

        [TypeConverter(typeof(UIDatabaseVariableConverter)), 
        Browsable(true),
        JsonIgnore,
        PropertyOrder(10)
        ]
        public SysDBVariable variable
        {
            get { return _variable; }
            // The setter also copies the variable's _db_id into _value_id_db, or "" for null, so
            // updateNode and init keep using the same key.
            set 
            { 
                _variable = value; 
                if (variable != null)
                {
                    _value_id_db = _variable._db_id;
                }
                else
                {
                    _value_id_db = "";
                }
            }
        }
        #endregion

        #region appearance and behaviour

        /// <summary>
        /// Hidden back-reference to the owning chart; the collection editors reassign it on every
        /// clone.
        /// </summary>
        [Browsable(false), 
        JsonIgnore,
        PropertyOrder(11)]
        public UIChart parent
        {
            get { return _parent; }
            set { _parent = value; }
        }
        
        #endregion

        #endregion Properties
    }
    
    /// <summary>
    /// UITypeEditor for manage collection of XAxis in a UIChart
    /// </summary>
    public class UIChartXAxisCollectionEditor : UITypeEditor
 	{	      
     	/// <summary>
     	/// Modal makes the property grid show an ellipsis button that opens EditValue.
     	/// </summary>
     	public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
     	{
     		return UITypeEditorEditStyle.Modal;
 	    }  
         
     	public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
 	    {
            // The editor works only on properties of a UIChart: context.Instance must be a
            // UIChart, and value must be a List<UIChartAxis>.
            UIChart my_chart = (UIChart)context.Instance;

            MyCollectionEditorForm myForm = new MyCollectionEditorForm();
            myForm.SetObjType(typeof(UIChartAxis));
          
            /*
             * retrieve the objects in checkedListBox for creating the tabPages. Maintain the reference to the real objects
             */
            List<UIChartAxis> real_axis = (List<UIChartAxis>)value;
            myForm.getTextDel = new MyCollectionEditorForm.getTextDelegate(getTextForObject);
            
            myForm.SetObjParent(my_chart);

            // The form is limited to one element through max_elements.
            myForm.max_elements = 1;

            // SALVATAGGIO STACK                        
            UndoMethods.UndoRedoManager.Instance().saveStackCondition();
            
            //mi ricreo una lista come velge il design dello form, perche l'editor non sa distinguere se c'è stata
            //una modifica o meno (non creare in questo modo il forms tende a creare comportamenti poco desiderati in termini di undo/redo).
            myForm.my_list = new List<UIChartAxis>();
            // Because the form edits clones, a cancelled dialog leaves the chart's real axis
            // objects untouched.
            foreach (UIChartAxis axis in real_axis)
            {  
                UIChartAxis temp_app = UIflashObj.Clone<UIChartAxis>(axis);   //create a copy axis for editor (not a reference)
                temp_app.parent = my_chart;
                myForm.my_list.Add(temp_app);
                
            }
            // populateTree runs between the first save and restore of the undo stack. Every save
            // needs its restore on each path, including the empty-list branch below.
            myForm.populateTree();
            
            // RESTORE STACK
            UndoMethods.UndoRedoManager.Instance().restoreStackCondition();
           
            // NUOVO SALVATAGGIO STACK
            UndoMethods.UndoRedoManager.Instance().saveStackCondition();

            myForm.Text = Resources.UIChart.axis_editor_title;
            // Only an OK result changes the chart; on cancel, value is returned as the original
            // list.
            if (myForm.ShowDialog() == DialogResult.OK)
            {
                // Confirming with zero axes only shows a message; value stays the original list
                // and the XML is left as it was.
                if (myForm.my_list.Count == 0)
                {
                    MessageBox.Show(Resources.UIChartAxis.axis_required);
                }
                else
                {
                    // Returning the form's list replaces the property value with the edited
                    // clones.
                    value = myForm.my_list;
                  
                    real_axis = (List<UIChartAxis>)value;
                    // my_chart.my_node must be non-null and attached to a document, because new
                    // elements are created from its OwnerDocument.
                    XmlDocument xdoc = my_chart.my_node.OwnerDocument;

                    XmlNode axis_list_node = my_chart.my_node["X_axis_list"];  //retrieve the node that contains axis nodes
                    if (axis_list_node == null)
                    {
                        axis_list_node = xdoc.CreateElement("X_axis_list");
                        my_chart.my_node.AppendChild(axis_list_node);
                    }
                    // On an XmlElement, RemoveAll drops attributes as well as children, so the
                    // list node is rebuilt from scratch.
                    axis_list_node.RemoveAll();   //remove all child (all axis nodes)

                    //now insert all new axis child

                    foreach (UIChartAxis axis in real_axis)
                    {
                        // The type is set before updateNode so the serialized axis is marked as an
                        // X axis whatever it held in the form.
                        axis.type = UIChartAxisType.x;      //assure the axis type is correct
                        XmlElement axis_node = xdoc.CreateElement("Axis");
                        axis.updateNode(ref axis_node);
                        axis_list_node.AppendChild(axis_node);
                    }

                    // The whole rebuilt list is sent to the UI as one XML string under the
                    // "x_axis" attribute name.
                    my_chart.proxy_call("TO_UI_setObjAttribute", "x_axis", axis_list_node.OuterXml);
                }  
            }

            // RESTORE STACK
            UndoMethods.UndoRedoManager.Instance().restoreStackCondition();   // tolgo lo stato di prova
             
            // Returns either the edited clones or, on cancel or an empty list, the original list.
            return value;
 	    }

        /// <summary>
        /// This function change the name of tabPage in the EditValue Form
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string getTextForObject(object obj)
        {
            UIChartAxis axis = (UIChartAxis)obj;
            // A null or empty label falls back to the localized default; for example, an axis with
            // label "" is shown as default_x_axis_name.
            if (axis.label != null && axis.label != string.Empty)
            {
                return axis.label;
            }
            return Resources.UIChartAxis.default_x_axis_name;
        }

    } 
   

    /// <summary>
    /// UITypeEditor for manage Y axis collections in a UIChart
    /// </summary>
    public class UIChartYAxisCollectionEditor : UITypeEditor
 	{	 
        
     	public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
     	{
     		return UITypeEditorEditStyle.Modal;
 	    }  
         
     	public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
 	    {
            // Same flow as the X-axis editor; only the XML node name, the axis type and the proxy
            // attribute differ.
            UIChart my_chart = (UIChart)context.Instance;

     		MyCollectionEditorForm myForm = new MyCollectionEditorForm();
            myForm.SetObjType(typeof(UIChartAxis));
          
            /*
             * retrieve the objects in checkedListBox for creating the tabPages. Maintain the reference to the real objects
             */
            List<UIChartAxis> real_axis = (List<UIChartAxis>)value;
            myForm.getTextDel = new MyCollectionEditorForm.getTextDelegate(getTextForObject);
            myForm.SetObjParent(my_chart);

            // As in the X-axis editor, the form is limited to one element through max_elements.
            myForm.max_elements = 1;

            // SALVATAGGIO STACK                        
            UndoMethods.UndoRedoManager.Instance().saveStackCondition();
            
            myForm.my_list = new List<UIChartAxis>();
            foreach (UIChartAxis axis in real_axis)
            {  
                UIChartAxis temp_app = UIflashObj.Clone<UIChartAxis>(axis);  //create a copy axis for editor (not a reference)
                temp_app.parent = my_chart;
                myForm.my_list.Add(temp_app);
            }
            // Tree population is bracketed by the first save and restore, as in the X-axis editor;
            // keep the pairs balanced.
            myForm.populateTree();
            
            // RESTORE STACK
            UndoMethods.UndoRedoManager.Instance().restoreStackCondition();
           
            // NUOVO SALVATAGGIO STACK
            UndoMethods.UndoRedoManager.Instance().saveStackCondition();
            
            myForm.Text = Resources.UIChart.axis_editor_title;
            if (myForm.ShowDialog() == DialogResult.OK)
            {
                // As with X axes, an empty list on OK shows a message and leaves value and XML
                // unchanged.
                if (myForm.my_list.Count == 0)
                {
                    MessageBox.Show(Resources.UIChartAxis.axis_required);
                }
                else
                {
                    value = myForm.my_list;
                  
                    real_axis = (List<UIChartAxis>)value;

                    XmlDocument xdoc = my_chart.my_node.OwnerDocument;

                    // Y axes are kept under a separate Y_axis_list child of the chart node.
                    XmlNode axis_list_node = my_chart.my_node["Y_axis_list"];  //retrieve the node that contains axis nodes
                    if (axis_list_node == null)
                    {
                        axis_list_node = xdoc.CreateElement("Y_axis_list");
                        my_chart.my_node.AppendChild(axis_list_node);
                    }
                    axis_list_node.RemoveAll();   //remove all child (all axis nodes)

                    //now insert all new axis child

                    foreach (UIChartAxis axis in real_axis)
                    {
                        // Forces the Y type so the serialized axis lands in the right list.
                        axis.type = UIChartAxisType.y;      //assure the axis type is correct
                        XmlElement axis_node = xdoc.CreateElement("Axis");
                        axis.updateNode(ref axis_node);
                        axis_list_node.AppendChild(axis_node);
                    }

                    // Sent under "y_axis" rather than "x_axis".
                    my_chart.proxy_call("TO_UI_setObjAttribute", "y_axis", axis_list_node.OuterXml);
                }  
            }

            // RESTORE STACK
            UndoMethods.UndoRedoManager.Instance().restoreStackCondition();   // tolgo lo stato di prova
             
            return value;
 	    }


        /// <summary>
        /// This function change the name of tabPage in the EditValue Form
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string getTextForObject(object obj)
        {
            UIChartAxis axis = (UIChartAxis)obj;
            if (axis.label != null && axis.label != string.Empty)
            {
                return axis.label;
            }
            // Null or empty labels show default_y_axis_name.
            return Resources.UIChartAxis.default_y_axis_name;
        }
    } 
    
    /// <summary>
    /// UITypeEditor for manage series collections in UIChart
    /// </summary>
    public class UIChartSeriesCollectionEditor : UITypeEditor
 	{	 
        
     	public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
     	{
     		return UITypeEditorEditStyle.Modal;
 	    }  
         
     	public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
 	    {
            // Same pattern as the axis editors, with series instead of axes and no check for an
            // empty list.
            UIChart my_chart = (UIChart)context.Instance;
     		
            MyCollectionEditorForm myForm = new MyCollectionEditorForm();
            myForm.SetObjType(typeof(UIChartSerie));
          
            /*
             * retrieve the objects in checkedListBox for creating the tabPages. Maintain the reference to the real objects
             */
            List<UIChartSerie> real_series = (List<UIChartSerie>)value;
            myForm.getTextDel = new MyCollectionEditorForm.getTextDelegate(getTextForObject);
           
            myForm.SetObjParent(my_chart);

            // The form is limited to one element through max_elements.
            myForm.max_elements = 1;

            // SALVATAGGIO STACK                        
            UndoMethods.UndoRedoManager.Instance().saveStackCondition();
            
            myForm.my_list = new List<UIChartSerie>();
            foreach (UIChartSerie serie in real_series)
            {  
                UIChartSerie temp_app = UIflashObj.Clone<UIChartSerie>(serie);  //create a copy serie for editor (not a reference)
                // These members are JsonIgnore in UIChartSerie, so they are set again from the
                // source series after cloning. The delegate must be present before any later init
                // on the clone.
                temp_app.parent = my_chart;
                temp_app.searchObjByType = my_chart.searchObjByType;
                temp_app.line_color = serie.line_color;
                if (serie.database != null)
                {
                    temp_app.database = serie.database;
                }
                if (serie.variable != null)
                {
                    // Assigned through the property setter, which also sets _value_id_db from the
                    // variable; database is set first so updateNode can resolve the key.
                    temp_app.variable = serie.variable;
                }                
                
                myForm.my_list.Add(temp_app);
            }
            myForm.populateTree();
            
            // RESTORE STACK
            UndoMethods.UndoRedoManager.Instance().restoreStackCondition();
           
            // NUOVO SALVATAGGIO STACK
            UndoMethods.UndoRedoManager.Instance().saveStackCondition();
            
            myForm.Text = Resources.UIChart.series_editor_title;
            // Unlike the axis editors, OK with zero series is accepted and writes an empty Series
            // node.
            if (myForm.ShowDialog() == DialogResult.OK)
            {
                value = myForm.my_list;
                             
                real_series = (List<UIChartSerie>)value;
                
                XmlDocument xdoc = my_chart.my_node.OwnerDocument;

                XmlNode series_list_node = my_chart.my_node["Series"];  //retrieve the node that contains serie nodes
                if (series_list_node == null)
                {
                    series_list_node = xdoc.CreateElement("Series");
                    my_chart.my_node.AppendChild(series_list_node);
                }
                // Drops the old Serie children and the node's attributes before the edited series
                // are appended in list order.
                series_list_node.RemoveAll();   //remove all child (all serie nodes)
               
                //now insert all new serie child
                
                foreach (UIChartSerie serie in real_series)
                {                                      
                    XmlElement serie_node = xdoc.CreateElement("Serie");
                    // Each Serie element gets its attributes from updateNode; db_id is written
                    // only when the variable still resolves in its database.
                    serie.updateNode(ref serie_node);
                    series_list_node.AppendChild(serie_node);
                }

                // The rebuilt series list goes to the UI under the "series" attribute name.
                my_chart.proxy_call("TO_UI_setObjAttribute","series", series_list_node.OuterXml);   
            }

            // RESTORE STACK
            UndoMethods.UndoRedoManager.Instance().restoreStackCondition();   // tolgo lo stato di prova
             
            return value;
 	    }

        /// <summary>
        /// This function change the name of tabPage in the EditValue Form
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string getTextForObject(object obj)        
        {
            UIChartSerie serie = (UIChartSerie)obj;
            if (serie.label != null && serie.label != string.Empty)
            {
                return serie.label;
            }
            // Null or empty labels show the localized default series name.
            return Resources.UIChartSerie.default_name;
        }
    } 
}
