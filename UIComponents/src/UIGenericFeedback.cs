/*
 * Backs a feedback component whose settings live in the XML element my_node and are echoed to a
 * display proxy through proxy_call "TO_UI_setObjAttribute" calls. init fills the private fields
 * from that element and its FeedbackStates/State children, and the property setters write each
 * change back to both the element and the proxy. Changing data_type replaces the states with a
 * default set, asking first if any states exist. generateCommunicationObj maps the data type to a
 * communication object function, binds every feedback group address to one object, and rewrites
 * the states for the server. StatesCollectionEditor edits copies of the states in a modal form and
 * writes them back only on OK.
 */
#region Imports

using System;
using System.Reflection;
using System.ComponentModel;
using System.Collections;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;

using UndoMethods;
using commComponents;
using commComponents.CustomAttributes;
using commComponents.GlobalizedPropertyGrid;

#endregion

namespace UIComponents {
    /// <summary>
    /// User control object that supports communication with server and that can be used to simulate feedback
    /// </summary>
    [UIComponentPriority(50, 11)]
    public class UIGenericFeedback : UIflashObj {

        /// <summary>
        /// Filled by init from the integer stored in the gr_type attribute, or Graphic when that
        /// attribute is absent.
        /// </summary>
        private UIGenericFeedbackGrType _grtype;

        /// <summary>
        /// Graphic type, can be coloured or using graphic files
        /// <remarks>Uses UIGenericFeedbackGrType enumerator to define valid values</remarks>
        /// </summary>
        [TypeConverter(typeof(MyEnumExpandableConverter))]
        [PropertyOrderAttribute(10)]
        [Browsable(true)]
        public UIGenericFeedbackGrType gr_type {
            get { return _grtype; }
            set {
                _grtype = value;
                // The enum is stored as its integer value, so a member whose value is 1 is written
                // as "1"; init parses it back with int.Parse and a cast.
                string val = ((int)value).ToString();
                ((XmlElement)my_node).SetAttribute("gr_type", val);
                // The same integer string goes to the display proxy, so the stored attribute and
                // the displayed object stay in step.
                proxy_call.Invoke("TO_UI_setObjAttribute", new object[] { "gr_type", val });
            }
        }

        /// <summary>
        /// Also written by its setter as "True"/"False", by AdditionalInitToXmlElem as "1", and
        /// read by init as true for either "1" or "True".
        /// </summary>
        private bool _use_background;

        /// <summary>
        /// True if the user want to see a background colour, false otherwise
        /// </summary>
        [PropertyOrderAttribute(20)]
        [Browsable(true)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool use_background {
            get { return _use_background; }
            set {
                _use_background = value;
                ((XmlElement)my_node).SetAttribute("use_background", value.ToString());
                // The proxy key here is "use_backg" while the XML attribute is "use_background",
                // so renaming either one does not change the other.
                proxy_call.Invoke("TO_UI_setObjAttribute", new object[] { "use_backg", value.ToString() });
            }
        }

        private UIGenericFeedbackDataType _datatype;

        /// <summary>
        /// Type of data that should be handled
        /// <remarks>Uses UIGenericFeedbackDataType enumerator to define valid values</remarks>
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(MyEnumExpandableConverter))]
        [PropertyOrderAttribute(25)]
        public UIGenericFeedbackDataType data_type {
            get { return _datatype; }
            set {
                // The old value is kept so the change can be rolled back when the user declines
                // the confirmation.
                UIGenericFeedbackDataType old_value = _datatype;
                _datatype = value;
                // The prompt appears only when states already exist; with an empty list the change
                // goes straight through.
                if (_states.Count > 0) {
                    if (MessageBox.Show(UIComponents.Resources.UIGenericFeedback.confirm_changes, UIComponents.Resources.UIGenericFeedback.confirm_title, MessageBoxButtons.YesNo) == DialogResult.No) {
                        // On No the field is restored and the setter returns before the XML, the
                        // proxy or the states are touched.
                        _datatype = old_value;
                        return;
                    }
                }
                string val = ((int)value).ToString();
                ((XmlElement)my_node).SetAttribute("data_type", val);
                proxy_call.Invoke("TO_UI_setObjAttribute", new object[] { "data_type", val });
                // Must run after _datatype is assigned, because UpdateStatesCollection chooses its
                // default states from it; the current states are thrown away.
                UpdateStatesCollection();
                if (_states.Count > 0) {
                    // Going through the visu_state setter also sends the proxy index 0 for the new
                    // first state.
                    visu_state = _states[0];
                }
            }
        }

        private KnxReadGroup _fb_group;

        /// <summary>
        /// KNX group address of the feedback
        /// </summary>
        [Editor(typeof(KnxReadGroupEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(KnxGroupAddressConverter))]
        [Browsable(true)]
        [PropertyOrderAttribute(30)]
        public KnxReadGroup fb_group {
            get { return _fb_group; }
            set {
                // A null value is ignored and the previous group is kept, which keeps _fb_group
                // non-null for HasKNXGroup and SetLabelFromETS. Unlike the other setters, this one
                // does not notify the proxy.
                if (value != null) {
                    _fb_group = value;
                    ((XmlElement)my_node).SetAttribute("fb_group", value.ToString());
                    // The label is taken from the ETS tree only while no label has been set yet,
                    // so a user-chosen label is not overwritten.
                    if (!_label_already_set) {
                        SetLabelFromETS();
                    }
                }
            }
        }

        private List<UIGenericFeedbackState> _states;

        /// <summary>
        /// Collection containing the states available for the feedback
        /// </summary>
        [Browsable(true)]
        [PropertyOrderAttribute(40)]
        [Editor(typeof(StatesCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [IgnoreSetUndoAttribute]
        public List<UIGenericFeedbackState> states {
            get { return _states; }
            set {
                // Only the list reference changes; the XML FeedbackStates node is written by
                // StatesCollectionEditor or UpdateStatesCollection, not here. An empty list leaves
                // visu_state as it was.
                _states = value;
                if (_states.Count > 0) {
                    visu_state = _states[0];
                }
            }
        }

        private UIGenericFeedbackState _visu_state;

        /// <summary>
        /// This is the state that will be shown initially by the feedback
        /// </summary>
        [PropertyOrderAttribute(41)]
        [TypeConverter(typeof(VisuStateEditor))]
        [Browsable(true)]
        [IgnoreSetUndoAttribute]
        public UIGenericFeedbackState visu_state {
            get { return _visu_state; }
            set {
                _visu_state = value;
                // The proxy receives the state's position in _states; a state not in the list
                // gives IndexOf -1, sent as "-1". This setter does not write to my_node.
                proxy_call.Invoke("TO_UI_setObjAttribute", new object[] { "visu_state", _states.IndexOf(_visu_state).ToString() });
            }
        }

        public override void init(XmlNode XmlCfg, int page_index, int funct_index) {

            base.init(XmlCfg, page_index, funct_index);

            // Missing attributes fall back to Graphic, _bit, false and an empty read group. A
            // non-numeric value makes int.Parse throw, and the cast does not check that the number
            // is a defined enum member.
            if (XmlCfg.Attributes["gr_type"] != null) {
                _grtype = (UIGenericFeedbackGrType)int.Parse(XmlCfg.Attributes["gr_type"].Value);
            } else {
                _grtype = UIGenericFeedbackGrType.Graphic;
            }

            if (XmlCfg.Attributes["data_type"] != null) {
                _datatype = (UIGenericFeedbackDataType)int.Parse(XmlCfg.Attributes["data_type"].Value);
            } else {
                _datatype = UIGenericFeedbackDataType._bit;
            }

            _use_background = false;
            if (XmlCfg.Attributes["use_background"] != null) {
                // Any other text, such as "False" or "0", leaves the flag false.
                _use_background = XmlCfg.Attributes["use_background"].Value == "1" || XmlCfg.Attributes["use_background"].Value == "True";
            }

            if (XmlCfg.Attributes["fb_group"] != null) {
                _fb_group = new KnxReadGroup(true, XmlCfg.Attributes["fb_group"].Value);
            } else {
                _fb_group = new KnxReadGroup(true);
            }

            _states = new List<UIGenericFeedbackState>();
            XmlNode states_node = XmlCfg["FeedbackStates"];
            if (states_node != null) {
                // Only children named "State" become states; any other child node is skipped.
                foreach (XmlNode node in states_node.ChildNodes) {
                    if (node.Name == "State") {
                        UIGenericFeedbackState state = new UIGenericFeedbackState(this);
                        state.init(node);
                        _states.Add(state);
                    }
                }
            }
            if(_states.Count > 0){
                // The field is set directly rather than through the setter, so no proxy call is
                // made while loading.
                _visu_state = _states[0];
            }

            updatePropertyEditorWhenSelected();
        }

        public override bool HasKNXGroup(string knxGroup) {
            // _fb_group is never null here, because init always creates it and the setter rejects
            // null.
            if (_fb_group.hasKNXGroup(knxGroup)) {
                return true;
            }
            return false;
        }

        public override bool SupportLabelFromEts() {
            return true;
        }

        public override bool SupportTextFromLabel() {
            return true;
        }

        public override void SetLabelFromETS() {
            try {
                if (_fb_group != null && commonDefs.ets_node != null) {
                    if (_fb_group.addresses.Count > 0) {
                        // Searches the ETS tree at every depth for nodes whose key equals the
                        // first feedback address; any further addresses are not used for the
                        // label.
                        TreeNode[] nodes = commonDefs.ets_node.Nodes.Find(_fb_group.addresses[0], true);
                        if (nodes.Length > 0) {
                            // The label is the text after the first space. For "1/2/3 Kitchen
                            // light" the space is at 5, sub becomes 6 and the name is "Kitchen
                            // light". With no space IndexOf gives -1, sub becomes 0 and the whole
                            // text is used.
                            int sub = nodes[0].Text.IndexOf(' ');
                            sub++;
                            // Text that ends right after the first space, such as "1/2/3 ", fails
                            // this test, so an empty name is never set.
                            if (nodes[0].Text.Length > sub) {
                                _name = nodes[0].Text.Substring(sub);
                                base.SetLabelFromETS();
                                propEditorRefresh();
                            }
                        }
                    }
                }
            } catch {
            }
        }

        public override void updatePropertyEditorWhenSelected() {
            base.updatePropertyEditorWhenSelected();
            // Looks up the property descriptor named "Scala" on this object; the component has to
            // expose such a property, because prop is used without a null check.
            PropertyDescriptor prop = TypeDescriptor.GetProperties(this)["Scala"];
            BrowsableAttribute attrib = (BrowsableAttribute)prop.Attributes[typeof(BrowsableAttribute)];
            // Reflection writes the private field of the BrowsableAttribute instance, named by
            // commComponents.Utilities.BrowsableField, to true, making "Scala" visible in the
            // property grid; the refresh then redraws the grid.
            FieldInfo field = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
            field.SetValue(attrib, true);
            propEditorRefresh();
        }

        public override bool AdditionalInitToXmlElem(ref XmlElement elem) {
            // Defaults for a newly created element are background on ("1"), data type 0 and
            // graphic type 0, each set with an empty namespace.
            elem.SetAttribute("use_background", "", "1");
            elem.SetAttribute("data_type", "", "0");
            elem.SetAttribute("gr_type", "", "0");
            // The same two default states that UpdateStatesCollection builds for _bit, with
            // thresholds 0 and 1. visu_state is not assigned here.
            _states = new List<UIGenericFeedbackState>();
            _states.Add(new UIGenericFeedbackState(this, UIComponents.Resources.UIGenericFeedbackState.Default_name + "_0", 0));
            _states.Add(new UIGenericFeedbackState(this, UIComponents.Resources.UIGenericFeedbackState.Default_name + "_1", 1));
            //insert also default states node
            XmlDocument owner = elem.OwnerDocument;
            XmlNode states = elem["FeedbackStates"];
            if (states == null) {
                states = owner.CreateElement("FeedbackStates");
                elem.AppendChild(states);
            }
            // XmlNode.RemoveAll clears both the child states and any attributes of FeedbackStates
            // before the current list is serialized.
            states.RemoveAll();
            foreach (UIGenericFeedbackState state in _states) {
                XmlElement state_node = owner.CreateElement("State");
                state.updateNode(ref state_node);
                states.AppendChild(state_node);
            }

            return true;
        }

        /// <summary>
        /// Generates communication object for the current component
        /// </summary>
        /// <param name="oggetto">Node of the current component</param>
        /// <param name="comm_objects">Collection of communication objects</param>
        /// <param name="ets_coll">Collection of ETS objects</param>
        /// <returns>True if the communication objects have been created</returns>
        public override bool generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll) {
            XmlElement page_node = (XmlElement)oggetto;
            XmlDocument page_document = oggetto.OwnerDocument;

            CommunicationObject new_comm_obj = null;
            if (_fb_group != null) {
                //associate comm object to feedback group
                CommunicationObject.ObjFunctionType function = CommunicationObject.ObjFunctionType._1_bit;
                // Any data type value not listed keeps the _1_bit default set above.
                switch (_datatype) {
                    case UIGenericFeedbackDataType._bit:
                        function = CommunicationObject.ObjFunctionType._1_bit;
                        break;
                    case UIGenericFeedbackDataType._byte:
                        function = CommunicationObject.ObjFunctionType._1_byte;
                        break;
                    case UIGenericFeedbackDataType._byteSign:
                        function = CommunicationObject.ObjFunctionType._1_byte_sign;
                        break;
                    case UIGenericFeedbackDataType._2byte:
                        function = CommunicationObject.ObjFunctionType._2_byte;
                        break;
                    case UIGenericFeedbackDataType._2byteSign:
                        function = CommunicationObject.ObjFunctionType._2_byte_sign;
                        break;
                    case UIGenericFeedbackDataType._4byte:
                        function = CommunicationObject.ObjFunctionType._4_byte;
                        break;
                    case UIGenericFeedbackDataType._4byteSign:
                        function = CommunicationObject.ObjFunctionType._4_byte_sign;
                        break;
                    case UIGenericFeedbackDataType._2byte_float:
                        function = CommunicationObject.ObjFunctionType._2_byte_float;
                        break;
                    case UIGenericFeedbackDataType._4byte_float:
                        function = CommunicationObject.ObjFunctionType._4_byte_float;
                        break;
                    case UIGenericFeedbackDataType._date:
                        function = CommunicationObject.ObjFunctionType._date;
                        break;
                    case UIGenericFeedbackDataType._time:
                        function = CommunicationObject.ObjFunctionType._time;
                        break;
                    case UIGenericFeedbackDataType._14byte:
                        function = CommunicationObject.ObjFunctionType._14_byte;
                        break;
                }
                //link the first address of the feedback group
                if (_fb_group.addresses.Count > 0) {
                    // The first address creates the main communication object; the last argument
                    // tells the call whether more addresses will follow.
                    new_comm_obj = KnxGroupIntoCommObjExt(_fb_group.addresses[0], function, comm_objects, ets_coll, null, _fb_group.addresses.Count > 1);
                    if (new_comm_obj != null) {
                        // The server looks up the feedback object through this index, stored in
                        // fb_comm_obj.
                        page_node.SetAttribute("fb_comm_obj", new_comm_obj._index.ToString());
                    } else {
                        // Returning false here leaves the FeedbackStates node of the page as it
                        // was.
                        return false;
                    }
                    // Each further address is passed the main object and must come back bound to
                    // that same object; any other result ends generation with false.
                    for (int i = 1; i < _fb_group.addresses.Count; i++) {
                        //we have more than one address linked to feedback group, link each further address to the main comm object
                        CommunicationObject co = KnxGroupIntoCommObjExt(_fb_group.addresses[i], function, comm_objects, ets_coll, new_comm_obj, true);
                        if (co != new_comm_obj) {
                            return false;
                        }
                    }
                    if (new_comm_obj != null) {
                        page_node.SetAttribute("fb_comm_obj", new_comm_obj._index.ToString());
                    } else {
                        return false;
                    }
                }
            }

            //for states we now have to reassociate communication objects
            XmlNode states = page_node["FeedbackStates"];
            // With an empty address list no fb_comm_obj is written, but the states are still
            // rebuilt below.
            if (states == null) {
                states = page_document.CreateElement("FeedbackStates");
                page_node.AppendChild(states);
            }
            states.RemoveAll();
            foreach (UIGenericFeedbackState state in _states) {
                //Reassociate state command object
                if (state.normal_command != null && state.normal_command.parent != null) {
                    // Type.GetField with no binding flags finds only public fields, so a command
                    // parent whose _main_comm_object is not public is skipped and the state keeps
                    // its previous comm_obj.
                    FieldInfo field = state.normal_command.parent.GetType().GetField("_main_comm_object");
                    if (field != null) {
                        CommunicationObject object_normal = (CommunicationObject)field.GetValue(state.normal_command.parent);
                        if (object_normal != null) {
                            // The state records the index of the communication object that carries
                            // its normal command.
                            state.comm_obj = object_normal._index;
                        }
                    }
                }
                // The hold command is linked only when use_hold_command is set; otherwise
                // hold_comm_obj is left as it was.
                if(state.use_hold_command && state.hold_command != null && state.hold_command.parent != null){
                    FieldInfo field = state.hold_command.parent.GetType().GetField("_main_comm_object");
                    if (field != null) {
                        CommunicationObject object_hold = (CommunicationObject)field.GetValue(state.hold_command.parent);
                        if (object_hold != null) {
                            state.hold_comm_obj = object_hold._index;
                        }
                    }
                }
                XmlElement state_node = page_document.CreateElement("State");
                // The page node gets the server serialization (updateNodeForServer), while my_node
                // is written with updateNode elsewhere.
                state.updateNodeForServer(ref state_node);
                states.AppendChild(state_node);
            }

            return true;
        }

        private void UpdateStatesCollection() {
            if (_states != null) {
                // Clear empties the existing list in place, so any other holder of the same list
                // reference sees it emptied too.
                _states.Clear();
            } else {
                _states = new List<UIGenericFeedbackState>();
            }
            switch (_datatype) {
                // Default states per data type: _bit gets thresholds 0 and 1; unsigned and float
                // types get 0 and 128; signed types get -60 and 60; _14byte, _date and _time get
                // one state holding the string "Temp". A value outside these cases leaves the list
                // empty.
                case UIGenericFeedbackDataType._bit:
                    _states.Add(new UIGenericFeedbackState(this, UIComponents.Resources.UIGenericFeedbackState.Default_name + "_0", 0));
                    _states.Add(new UIGenericFeedbackState(this, UIComponents.Resources.UIGenericFeedbackState.Default_name + "_1", 1));
                    break;
                case UIGenericFeedbackDataType._byte:
                case UIGenericFeedbackDataType._2byte:
                case UIGenericFeedbackDataType._4byte:
                case UIGenericFeedbackDataType._2byte_float:
                case UIGenericFeedbackDataType._4byte_float:
                    _states.Add(new UIGenericFeedbackState(this, UIComponents.Resources.UIGenericFeedbackState.Default_name + "_0", 0));
                    _states.Add(new UIGenericFeedbackState(this, UIComponents.Resources.UIGenericFeedbackState.Default_name + "_middle", 128));
                    break;
                case UIGenericFeedbackDataType._byteSign:
                case UIGenericFeedbackDataType._2byteSign:
                case UIGenericFeedbackDataType._4byteSign:
                    _states.Add(new UIGenericFeedbackState(this, UIComponents.Resources.UIGenericFeedbackState.Default_name + "_0", -60));
                    _states.Add(new UIGenericFeedbackState(this, UIComponents.Resources.UIGenericFeedbackState.Default_name + "_1", 60));
                    break;
                case UIGenericFeedbackDataType._14byte:
                case UIGenericFeedbackDataType._date:
                case UIGenericFeedbackDataType._time:
                    _states.Add(new UIGenericFeedbackState(this, UIComponents.Resources.UIGenericFeedbackState.Default_name + "_Temp", "Temp"));
                    break;

            }
            //insert also default states node
            XmlDocument owner = my_node.OwnerDocument;
            XmlNode states = my_node["FeedbackStates"];
            if (states == null) {
                states = owner.CreateElement("FeedbackStates");
                my_node.AppendChild(states);
            }
            states.RemoveAll();
            foreach (UIGenericFeedbackState state in _states) {
                XmlElement state_node = owner.CreateElement("State");
                state.updateNode(ref state_node);
                states.AppendChild(state_node);
            }
        }

    }

    /// <summary>
    /// Type editor for the states collection
    /// </summary>
    public class StatesCollectionEditor : UITypeEditor {

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            // Modal makes the property grid show a "..." button that opens the dialog through
            // EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            // context.Instance must be the UIGenericFeedback being edited; the cast throws for any
            // other component.
            UIGenericFeedback parent = (UIGenericFeedback)context.Instance;
            MyCollectionEditorForm collection_editor = new MyCollectionEditorForm();
            collection_editor.SetObjType(typeof(UIGenericFeedbackState));
            List<UIGenericFeedbackState> values_to_set = (List<UIGenericFeedbackState>)value;
            collection_editor.getTextDel = new MyCollectionEditorForm.getTextDelegate(getTextForObject);
            // A _bit feedback is limited to two states; every other type passes -1.
            if (parent.data_type == UIGenericFeedbackDataType._bit) {
                collection_editor.max_elements = 2;
            } else {
                collection_editor.max_elements = -1;
            }

            collection_editor.SetObjParent(parent);

            //tricky bit: we are using a different collection because when you cancel operation sync method is called and removed all elements from collection, it will miss some undo stack too, so we perform serialization/deserialization
            UndoRedoManager.Instance().saveStackCondition();
            // The dialog works on copies, so the property's own list is untouched unless the user
            // presses OK.
            collection_editor.my_list = new List<UIGenericFeedbackState>();
            foreach (UIGenericFeedbackState state in values_to_set) {
                UIGenericFeedbackState clone = UIflashObj.Clone<UIGenericFeedbackState>(state);
                // Each clone is pointed back at the live component.
                clone.parent = parent;
                // The colors are rebuilt from their string form so each clone gets its own color
                // objects.
                clone.bg_color = new commComponents.ModColorDialog.MyColor(state.bg_color.ToString());
                clone.text_color = new commComponents.ModColorDialog.MyColor(state.text_color.ToString());
                if (state.normal_command != null) {
                    // The commands are assigned from the originals, so the clone and the original
                    // refer to the same command objects.
                    clone.normal_command = state.normal_command;
                }
                if (state.hold_command != null) {
                    clone.hold_command = state.hold_command;
                }
                collection_editor.my_list.Add(clone);
            }

            // The undo stack is restored after cloning so the clones do not leave entries, then
            // saved again to cover the dialog session.
            UndoRedoManager.Instance().restoreStackCondition();
            UndoRedoManager.Instance().saveStackCondition();
            collection_editor.populateTree();
            collection_editor.Text = UIComponents.Resources.UIGenericFeedbackState.Editor_title;

            if (collection_editor.ShowDialog() == DialogResult.OK) {
                // The edited list becomes the return value, which the property grid assigns back
                // through the states setter, selecting its first state.
                value = collection_editor.my_list;
                values_to_set = (List<UIGenericFeedbackState>)value;
                if (parent.data_type == UIGenericFeedbackDataType._byte) {
                    // Only _byte states are sorted, in ascending order of thresold; for other
                    // types the order from the dialog is kept.
                    values_to_set.Sort(
                        delegate(UIGenericFeedbackState x, UIGenericFeedbackState y) {
                            return x.thresold.CompareTo(y.thresold);
                        }
                    );
                }
                XmlDocument owner = parent.my_node.OwnerDocument;
                XmlNode states = parent.my_node["FeedbackStates"];
                if (states == null) {
                    states = owner.CreateElement("FeedbackStates");
                    parent.my_node.AppendChild(states);
                }
                states.RemoveAll();
                foreach (UIGenericFeedbackState state in values_to_set) {
                    XmlElement state_node = owner.CreateElement("State");
                    state.updateNode(ref state_node);
                    states.AppendChild(state_node);
                }
                // The full FeedbackStates XML is sent to the proxy as one "states" attribute.
                parent.proxy_call.Invoke("TO_UI_setObjAttribute", new object[] { "states", states.OuterXml });
            }

            // Runs after both OK and Cancel; on Cancel the original list is returned unchanged.
            UndoRedoManager.Instance().restoreStackCondition();
            return value;
        }

        public string getTextForObject(object obj) {
            UIGenericFeedbackState state = (UIGenericFeedbackState)obj;
            // Both a null and an empty name fall back to the shared default name, without the
            // numbered suffix used for new states.
            if (state.name != null && state.name != string.Empty) {
                return state.name;
            }
            return UIComponents.Resources.UIGenericFeedbackState.Default_name;
        }
    }
}
