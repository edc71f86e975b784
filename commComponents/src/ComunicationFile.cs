/*
 * Holds three groups of types for describing device communication. GenericCommandDesc describes a
 * named command with parameter descriptions, and its nested editor lets a property grid pick a
 * command for any object that has a property of that type. The editor also fills a matching
 * parameter-string property, and it reads and writes both properties on the edited object through
 * reflection. CommunicationObject defines the object-kind and function-kind enums. KNXObject
 * checks and normalises three-part address strings and maps each function kind to the KNX telegram
 * type used to encode its value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Reflection;
using commComponents.GlobalizedPropertyGrid;

namespace commComponents  
{
    /// <summary>
    /// A command entry with a display name, a description, a stated parameter count, parameter
    /// descriptions, an owner reference and numeric code, group, priority and order values; both
    /// constructors fill the same fields in the same way.
    /// </summary>
    public class GenericCommandDesc
    {
        
        /// <summary>
        /// Untyped owner reference stored as passed to the constructor; nothing in this class reads
        /// it.
        /// </summary>
        public object parent;
        /// <summary>
        /// Built by the constructors as owner name, a double bar, then owner index, e.g. "Lights"
        /// and 3 give "Lights||3".
        /// </summary>
        public string id;
        [GlobalizedPropertyGrid.PropertyOrder(10)]
        [Browsable(true)]
        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        [Browsable(true)]
        [GlobalizedPropertyGrid.PropertyOrder(20)]
        public string description
        {
            get
            {
                return _description;
            }
            set
            {
            }
        }

        [GlobalizedPropertyGrid.PropertyOrder(20)]
        [Browsable(true)]
        public List<GenericCommandParam> param_description
        {
            get
            {
                return _param_description;
            }
            set
            {
            }
        }
        /// <summary>
        /// Public backing field; the editor below looks a field with this exact name up by
        /// reflection on the edited object's base type, so renaming it changes what the dialog
        /// shows as its title.
        /// </summary>
        public string _name;
        public string _description;
        /// <summary>
        /// Stored as given by the constructor and not compared with the number of entries in
        /// _param_description.
        /// </summary>
        public int num_parametri;
        
        /// <summary>
        /// Stays null when a constructor receives a null description array, so callers must check
        /// for null before reading it.
        /// </summary>
        public List<GenericCommandParam> _param_description;
         public int  command_code;
        public int group;
        public int priority;
        public int order;


        /// <summary>
        /// String overload: each description text is wrapped in a new GenericCommandParam in array
        /// order; group, priority and order default to 0 when omitted.
        /// </summary>
        public GenericCommandDesc(string m_name, string m_desc, int m_param, string[] m_param_desc, string parent_name, int parent_index,object m_parent, 
            int m_command_code, int m_group = 0, int m_priority = 0, int m_order = 0)
        {
            _name = m_name;
            _description = m_desc;
            num_parametri = m_param;
            // A null array leaves _param_description null rather than empty; an empty array gives
            // an empty list.
            if (m_param_desc != null)
            {
                _param_description = new List<GenericCommandParam>();
                GenericCommandParam d;
                foreach (string s in m_param_desc)
                {
                    d = new GenericCommandParam(s);
                    _param_description.Add(d);
                }
            }
            id = parent_name+"||"+parent_index.ToString();
            parent = m_parent;
            command_code = m_command_code;
            group = m_group;
            priority = m_priority;
            order = m_order;
        }

        /// <summary>
        /// Overload for ready-made parameter objects; the array elements are placed into a new
        /// list, so later changes to the list's membership do not touch the caller's array, while
        /// the elements themselves are shared.
        /// </summary>
        public GenericCommandDesc(string m_name, string m_desc, int m_param, GenericCommandParam[] m_param_desc, string parent_name, int parent_index, object m_parent, 
            int m_command_code, int m_group = 0, int m_priority = 0, int m_order = 0)
        {
            _name = m_name;
            _description = m_desc;
            num_parametri = m_param;
            if (m_param_desc != null)
            {               
                _param_description = new List<GenericCommandParam>(m_param_desc);
            }
            id = parent_name + "||" + parent_index.ToString();
            parent = m_parent;
            command_code = m_command_code;
             group = m_group;
            priority = m_priority;
            order = m_order;
        }

        /// <summary>
        /// The description, not the name, is the text returned for display; a null _description
        /// gives null here.
        /// </summary>
        public override string ToString()
        {
            return _description;
        }
        /// <summary>
        /// Modal type editor for GenericCommandDesc properties. It opens a selection form, then
        /// writes the chosen command and its parameter string back into the edited object itself
        /// through reflection.
        /// </summary>
        public class GenericCommandEditor : UITypeEditor
        {
            /// <summary>
            /// Modal makes the property grid show a button that opens the dialog instead of an
            /// inline editor.
            /// </summary>
            public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {                
                return System.Drawing.Design.UITypeEditorEditStyle.Modal;
            }
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                MyCommandParamEditorForm comm_prop_form = new MyCommandParamEditorForm();
                comm_prop_form.SetObjType(typeof(GenericCommandDesc));
                object ref_parent = null;
                // Default name of the parameter-string property; it is replaced below when the
                // edited property's name contains an underscore after the first character.
                string my_param_prop_name = "cmd_params";
                comm_prop_form.SetItemsInList();

                // Title source: first a "_name" field declared on the edited object's base type;
                // only when that is absent, a "_parent" field on the object's own type whose
                // value's "_name" field supplies the title. If neither exists, the form title is
                // left as it is.
                if(context.Instance.GetType().BaseType.GetMember("_name").Length>0)
                {
                    // GetMember returns an array of members and GetValue(0) takes its first entry;
                    // the cast assumes that member is a field.
                    FieldInfo field = (FieldInfo)context.Instance.GetType().BaseType.GetMember("_name").GetValue(0);
                    comm_prop_form.Text=(string)field.GetValue(context.Instance);
                }
                else if (context.Instance.GetType().GetMember("_parent").Length > 0)
                {
                    FieldInfo field = (FieldInfo)context.Instance.GetType().GetMember("_parent").GetValue(0);
                    ref_parent = field.GetValue(context.Instance);

                    if (ref_parent.GetType().GetMember("_name").Length > 0)
                    {
                        FieldInfo field2 = (FieldInfo)ref_parent.GetType().GetMember("_name").GetValue(0);
                        comm_prop_form.Text=(string)field2.GetValue(ref_parent);
                    }
                }

                // Finds the edited property by the descriptor's name on the object's runtime type;
                // when it is not found, nothing is read before the dialog or written after it.
                PropertyInfo pi = context.Instance.GetType().GetProperty(context.PropertyDescriptor.Name);
                if (pi != null)
                {
                    // The current property value must be a GenericCommandDesc or null, otherwise
                    // this cast throws.
                    GenericCommandDesc my_current_sel = (GenericCommandDesc)pi.GetValue(context.Instance,null);
                    comm_prop_form.SetSelectedItem(my_current_sel);                    

                    // Pairs the command property with a parameter property by name:
                    // "light_command" has its last underscore at 5, keeps "light_" and reads
                    // "light_parameters". Names without an underscore, or with one only at index 0
                    // such as "_cmd", fall back to "cmd_params".
                    if (context.PropertyDescriptor.Name.LastIndexOf("_")>0)
                    {
                        my_param_prop_name = context.PropertyDescriptor.Name.Substring(0, context.PropertyDescriptor.Name.LastIndexOf("_")+1) + "parameters";                        
                        PropertyInfo pi2 = context.Instance.GetType().GetProperty(my_param_prop_name);
                        if (pi2 != null)
                        {
                            // The parameter property must be a string, since its value is cast to
                            // string before being passed to the form.
                            comm_prop_form.SetParametersValue((string)pi2.GetValue(context.Instance, null));
                        }
                    }
                    else
                    {
                        my_param_prop_name = "cmd_params";
                        PropertyInfo pi2 = context.Instance.GetType().GetProperty("cmd_params");
                        if (pi2 != null)
                        {
                            comm_prop_form.SetParametersValue((string)pi2.GetValue(context.Instance, null));
                        }
                    }
                }

                // Blocks until the dialog closes; the selection and parameters are read from the
                // form only afterwards.
                comm_prop_form.ShowDialog();

                if (pi != null)
                {
                    // With a selection, the command and the form's parameter result are stored;
                    // with none, both properties are set to null, so closing without a choice
                    // clears any earlier value.
                    if(comm_prop_form.my_sel_item!=null)
                    {                        
                        pi.SetValue(context.Instance, comm_prop_form.my_sel_item, null);

                        // Uses the parameter property name worked out before the dialog, so
                        // reading and writing target the same property.
                        PropertyInfo pi2 = context.Instance.GetType().GetProperty(my_param_prop_name);

                        if (pi2 != null)
                        {
                            pi2.SetValue(context.Instance, comm_prop_form.param_res, null);
                        }
                    }
                    else
                    {
                        //nothing selected
                        pi.SetValue(context.Instance, null, null);
                        PropertyInfo pi2 = context.Instance.GetType().GetProperty(my_param_prop_name);
                        if(pi2 != null)
                        {
                            pi2.SetValue(context.Instance, null, null);
                        }
                    }
                }
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here explicitly.
                comm_prop_form.Dispose();
                // The result is already written into the instance by reflection, so the incoming
                // value is returned unchanged.
                return value;
            }
        }
    }

    /// <summary>
    /// Kind and function of one communication object. In ObjType the first six members are
    /// implicitly numbered 0 to 5 and the rest carry explicit numbers, so members added at the
    /// front would only shift those six.
    /// </summary>
    public class CommunicationObject
    {
        /******** Object type *********/
        public enum ObjType { EIBKNX, MODBUS, SECURITY, MULTIMEDIA,TIMEANDLOGIC,COMFORT,LUTRON = 50, TIEMME = 60,HUE = 70, MYHOME = 80, ZWAVE = 90, ZADE= 85 };

        public ObjType _type;
        public CommunicationObject()
        {
        }
        public int _index;

        /******** function types *********/
        public enum ObjFunctionType
        {
            /// <summary>
            /// Values through 79 are explicit. The following rgb_L, rgb_W_fb, rgb_L_fb, rgb_4byte
            /// and rgb_4byte_fb count on from rgb_W = 80, giving 81 to 85.
            /// </summary>
            on_off = 0,
            on_offfb = 1,
            dimm = 2,
            lamp_value = 3,
            lamp_value_fb = 4,
            actual_temp = 5,
            setpoint_temp = 6,
            temp_mode = 7,
            temp_mode_fb = 8,
            mot_start = 9,
            mot_stop = 10,
            mot_value = 11,
            mot_value_fb = 12,
            value2byte = 13,
            value4byte = 14,
            sec_sensor_bit = 15,
            sec_part_status_bit = 16,
            sec_part_status_byte = 17,
            sec_part_cmd_bit = 18,
            sec_part_cmd_byte = 19,
            logic_bit = 20,
            rgb_on_off = 21,
            rgb_on_off_fb = 22,
            rgb_R = 23,
            rgb_G = 24,
            rgb_B = 25,
            rgb_R_fb = 26,
            rgb_G_fb = 27,
            rgb_B_fb = 28,
            cit_ring = 29,
            sonos_bit = 30,
            cdz_mode = 31,
            cdz_mode_fb = 32,
            cdz_onoff = 33,
            cdz_onoff_fb = 34,
            cdz_fan = 35,
            cdz_fan_fb = 36,
            cdz_temp = 37,
            cdz_temp_fb = 38,
            gen_gw_bit = 39,
            gen_gw_byte = 40,
            gen_gw_2byte = 41,
            gen_gw_4byte = 42,
            scenery_recall = 43,
            time_for_server = 44,
            date_for_server = 45,
            setpoint_temp_fb = 46,
            logic_byte = 47,
            logic_2byte = 48,
            logic_4byte = 49,
            value1byte = 50,
            value2byteunsigned = 51,
            value2bytesigned = 52,
            value4byteunsigned = 53,
            value4bytesigned = 54,
            gen_gw_2bytesigned = 55,
            gen_gw_2byteunsigned = 56,
            gen_gw_4bytesigned = 57,
            gen_gw_4byteunsigned = 58,
            logic_2bytesigned = 59,
            logic_2byteunsigned = 60,
            logic_4bytesigned = 61,
            logic_4byteunsigned = 62,
            cito_close = 63,
            value14byte = 64,
            scenery_recall_byte = 65,
            value_date = 66,
            value_time = 67,
            value1bytesigned = 68,
            gen_gw_bytesigned = 69,
            gen_gw_14byte = 70,
            gen_gw_step = 71,
            rgb_3byte = 72,
            rgb_3byte_fb = 73,
            value8byteunsignedint = 74,
            value6bytemeter = 75,
            logic_8bytesunisgnedint = 76,
            logic_6bytemeter = 77,
            gen_gw_8bytesunisgnedint = 78,
            gen_gw_6bytemeter = 79,
            rgb_W = 80,
            rgb_L,
            rgb_W_fb,
            rgb_L_fb,
	        rgb_4byte,
            rgb_4byte_fb,

            /// <summary>
            /// The internal variants sit in their own numeric ranges, 100 to 106 and 200 to 212,
            /// apart from the bus-facing members.
            /// </summary>
            on_off_internal = 100,
            lamp_value_internal = 103,
            mot_start_internal = 104,
            mot_stop_internal = 105,
            mot_value_internal = 106,

            value2byte_float_internal = 200,
            value2byte_unsigned_internal = 201,
            value2byte_signed_internal = 202,
            value4byte_float_internal = 203,
            value4byte_unsigned_internal = 204,
            value4byte_signed_internal = 205,
            value1byte_unsigned_internal = 206,
            value1byte_signed_internal = 207,
            value14byte_internal = 208,
            value_date_internal = 209,
            value_time_internal = 210,
            value8byteunsignedint_internal = 211,
            value6bytemeter_internal = 212,

            // Names used by the widgets, each an alias of the member with the same telegram
            // and object kind.
            On_off_root = on_off,
            /// <summary>
            /// Every alias below shares the number of the member it names, so
            /// KNXObject.fromFunctType treats it exactly like that member. For example,
            /// TStatFeedback equals temp_mode_fb and yields ByteUnsigned. When two names share a
            /// value, Enum.ToString and the property grid may show either name, and a switch cannot
            /// list both an alias and its target.
            /// </summary>
            On_off_root_fb = on_offfb,
            Analog_value_root = lamp_value,
            Analog_value_root_fb = lamp_value_fb,
            InternalUse = on_off_internal,
            int_on_off = on_off_internal,
            on_off_feedback = on_offfb,
            MOVE = mot_start,
            ON_OFF_CMD = mot_start,
            VALUE_SET = mot_value,
            VAL_P_CMD = mot_value,
            VALUE_FB = mot_value_fb,
            VAL_P_STATE = mot_value_fb,
            sendValueVariation = actual_temp,
            sendValueVariation_SetPoint = setpoint_temp,
            TStatPV = setpoint_temp_fb,
            TStatSetValue = temp_mode,
            TStatFeedback = temp_mode_fb,
            sendValue = on_offfb,
            UIntSetValue = on_off,
            FanFloor_247 = value1byte,
            analog_value = value2byte,
            onebyte = value1byte,
            onebytesigned = value1bytesigned,
            twobyteintsigned = value2bytesigned,
            twobyteintunsigned = value2byteunsigned,
            fourbyte = value4byte,
            fourbyteintsigned = value4bytesigned,
            fourbyteintunsigned = value4byteunsigned,
            its_long_int = value8byteunsignedint,
            its_meter_value = value6bytemeter,
            internal_read_request = value2byte_float_internal,
            internal_read_request_1byte = value1byte_unsigned_internal,
            internal_read_request_4byte = value4byte_float_internal,
            internal_read_request_4byte_int_signed = value4byte_signed_internal,
            internal_read_request_4byte_int_unsigned = value4byte_unsigned_internal,
            internal_read_request_twobyteint_signed = value2byte_signed_internal,
            internal_read_request_twobyteint_unsigned = value2byte_unsigned_internal,
            internal_read_request_long_int = value8byteunsignedint_internal,
            internal_read_request_meter_value = value6bytemeter_internal,
            _1_bit = on_offfb,
            _1_byte = value1byte,
            _1_byte_sign = value1bytesigned,
            _2_byte = value2byteunsigned,
            _2_byte_sign = value2bytesigned,
            _4_byte = value4byteunsigned,
            _4_byte_sign = value4bytesigned,
            _2_byte_float = value2byte,
            _4_byte_float = value4byte,
            _date = value_date,
            _time = value_time,
            _14_byte = value14byte,
        };

        /// <summary>
        /// Holds one of the ObjFunctionType values above; its number is what fromFunctType switches
        /// on.
        /// </summary>
        public ObjFunctionType _funct_type;
        public bool _used_multiple;
    }
    /// <summary>
    /// One KNX communication object: its telegram type, group address text, index, a list of
    /// related indexes, current value text and an internal flag.
    /// </summary>
    public class KNXObject
    {
        public KNXTelegramType type;
        public string group;
        public int index;
        public ArrayList comm_indexes;
        public string value;
        public bool is_internal;

        public KNXObject()
        {           
            // Created here, so comm_indexes is never null on a freshly built object.
            comm_indexes = new ArrayList();
        }

        /// <summary>
        /// Splits on dot, slash, comma, hyphen or space and drops empty pieces, so "1//2/3" and
        /// "1.2.3" both become "1/2/3". Only the number of pieces is checked: "a-b-c" passes as
        /// "a/b/c". On failure the ref string is left untouched, and a null string throws when
        /// Split is called.
        /// </summary>
        public static bool isValidKnxGroup(ref string group)
        {
            char[] separators = { '.', '/', ',', '-',' ' };
            string[] s=group.Split(separators,StringSplitOptions.RemoveEmptyEntries);           
            if(s.Length==3)
            {
                group = s[0] + "/" + s[1] + "/" + s[2];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Numeric group check with main 0 to 31, middle 0 to 7 and sub 0 to 255. For example
        /// "01-2-3" is rewritten as "1/2/3", while "1.2.300" and "1.8.0" fail. A hyphen counts as a
        /// separator, so a minus sign never reaches TryParse as part of a number.
        /// </summary>
        public static bool isValidKnxGroupNum(ref string group)
        {
            char[] separators = { '.', '/', ',', '-', ' ' };
            string[] s = group.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            if (s.Length == 3)
            {
                int[] num = new int[3];
                for (int i = 0; i < 3; i++)
                {
                    // Any piece that does not parse as an int rejects the whole string before any
                    // range check runs.
                    if(!int.TryParse(s[i],out num[i]))
                    {
                        return false;
                    }
                }
                if (num[0] < 0 || num[0] > 31) return false;
                if (num[1] < 0 || num[1] > 7) return false;
                if (num[2] < 0 || num[2] > 255) return false;
                // The ref string is rewritten only on success, from the parsed numbers, which
                // drops leading zeros.
                group = num[0].ToString() + "/" + num[1].ToString() + "/" + num[2].ToString();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same split and parse as the group check, but with ranges 0 to 15, 0 to 15 and 0 to 255.
        /// Valid input is rewritten with slashes, so "1.1.20" becomes "1/1/20", and "16.0.1" fails.
        /// </summary>
        public static bool isValidKnxPhAddrNum(ref string group)
        {
            char[] separators = { '.', '/', ',', '-', ' ' };
            string[] s = group.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            if (s.Length == 3)
            {
                int[] num = new int[3];
                for (int i = 0; i < 3; i++)
                {
                    if (!int.TryParse(s[i], out num[i]))
                    {
                        return false;
                    }
                }
                if (num[0] < 0 || num[0] > 15) return false;
                if (num[1] < 0 || num[1] > 15) return false;
                if (num[2] < 0 || num[2] > 255) return false;
                group = num[0].ToString() + "/" + num[1].ToString() + "/" + num[2].ToString();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps a function kind to the telegram type used for its value, grouped by size and sign:
        /// one bit, four bit, signed or unsigned byte, word and double word, float word and double
        /// word, time, date, string, RGB, and the wider meter and integer types.
        /// </summary>
        public static KNXTelegramType fromFunctType(CommunicationObject.ObjFunctionType f_type)
        {
            switch (f_type)
            {
                case CommunicationObject.ObjFunctionType.on_off:
                case CommunicationObject.ObjFunctionType.on_offfb:
                case CommunicationObject.ObjFunctionType.mot_start:
                case CommunicationObject.ObjFunctionType.mot_stop:
                case CommunicationObject.ObjFunctionType.logic_bit:
                case CommunicationObject.ObjFunctionType.cito_close:
                case CommunicationObject.ObjFunctionType.on_off_internal:
                case CommunicationObject.ObjFunctionType.mot_start_internal:
                case CommunicationObject.ObjFunctionType.mot_stop_internal:
                    return KNXTelegramType.Bit;
                case CommunicationObject.ObjFunctionType.dimm:
                case CommunicationObject.ObjFunctionType.gen_gw_step:
                    return KNXTelegramType.FourBit;
                case CommunicationObject.ObjFunctionType.lamp_value:
                case CommunicationObject.ObjFunctionType.lamp_value_fb:
                case CommunicationObject.ObjFunctionType.temp_mode:
                case CommunicationObject.ObjFunctionType.temp_mode_fb:
                case CommunicationObject.ObjFunctionType.mot_value:
                case CommunicationObject.ObjFunctionType.mot_value_fb:
                case CommunicationObject.ObjFunctionType.sec_part_status_byte:
                case CommunicationObject.ObjFunctionType.sec_part_cmd_byte:
                case CommunicationObject.ObjFunctionType.rgb_R:
                case CommunicationObject.ObjFunctionType.rgb_G:
                case CommunicationObject.ObjFunctionType.rgb_B:
                case CommunicationObject.ObjFunctionType.rgb_R_fb:
                case CommunicationObject.ObjFunctionType.rgb_G_fb:
                case CommunicationObject.ObjFunctionType.rgb_B_fb:
                case CommunicationObject.ObjFunctionType.cdz_mode:
                case CommunicationObject.ObjFunctionType.cdz_mode_fb:
                case CommunicationObject.ObjFunctionType.cdz_fan:
                case CommunicationObject.ObjFunctionType.cdz_fan_fb:
                case CommunicationObject.ObjFunctionType.gen_gw_byte:
                case CommunicationObject.ObjFunctionType.logic_byte:
                case CommunicationObject.ObjFunctionType.value1byte:
                case CommunicationObject.ObjFunctionType.scenery_recall_byte:
                case CommunicationObject.ObjFunctionType.rgb_W:
                case CommunicationObject.ObjFunctionType.rgb_W_fb:
                case CommunicationObject.ObjFunctionType.rgb_L:
                case CommunicationObject.ObjFunctionType.rgb_L_fb:
                case CommunicationObject.ObjFunctionType.lamp_value_internal:
                case CommunicationObject.ObjFunctionType.mot_value_internal:
                case CommunicationObject.ObjFunctionType.value1byte_unsigned_internal:
                    // One-byte unsigned covers levels, modes, single colour channels and byte
                    // scenes, including lamp_value_internal and mot_value_internal.
                    return KNXTelegramType.ByteUnsigned;
                case CommunicationObject.ObjFunctionType.value1bytesigned:
                case CommunicationObject.ObjFunctionType.gen_gw_bytesigned:
                case CommunicationObject.ObjFunctionType.value1byte_signed_internal:
                    return KNXTelegramType.ByteSigned;
                case CommunicationObject.ObjFunctionType.actual_temp:
                case CommunicationObject.ObjFunctionType.setpoint_temp:
                case CommunicationObject.ObjFunctionType.value2byte:
                case CommunicationObject.ObjFunctionType.cdz_temp:
                case CommunicationObject.ObjFunctionType.cdz_temp_fb:
                case CommunicationObject.ObjFunctionType.gen_gw_2byte:
                case CommunicationObject.ObjFunctionType.setpoint_temp_fb:
                case CommunicationObject.ObjFunctionType.logic_2byte:
                case CommunicationObject.ObjFunctionType.value2byte_float_internal:
                    // Temperatures and plain value2byte use the two-byte float type, unlike
                    // value2bytesigned and value2byteunsigned, which map to WordSigned and
                    // WordUnsigned below.
                    return KNXTelegramType.WordFloat;
                case CommunicationObject.ObjFunctionType.value4byte:
                case CommunicationObject.ObjFunctionType.gen_gw_4byte:
                case CommunicationObject.ObjFunctionType.logic_4byte:
                case CommunicationObject.ObjFunctionType.value4byte_float_internal:
                    return KNXTelegramType.DoubleWordFloat;
                case CommunicationObject.ObjFunctionType.value2bytesigned:
                case CommunicationObject.ObjFunctionType.gen_gw_2bytesigned:
                case CommunicationObject.ObjFunctionType.logic_2bytesigned:
                case CommunicationObject.ObjFunctionType.value2byte_signed_internal:
                    return KNXTelegramType.WordSigned;
                case CommunicationObject.ObjFunctionType.value2byteunsigned:
                case CommunicationObject.ObjFunctionType.gen_gw_2byteunsigned:
                case CommunicationObject.ObjFunctionType.logic_2byteunsigned:
                case CommunicationObject.ObjFunctionType.value2byte_unsigned_internal:
                    return KNXTelegramType.WordUnsigned;
                case CommunicationObject.ObjFunctionType.value4bytesigned:
                case CommunicationObject.ObjFunctionType.gen_gw_4bytesigned:
                case CommunicationObject.ObjFunctionType.logic_4bytesigned:
                case CommunicationObject.ObjFunctionType.value4byte_signed_internal:
                    return KNXTelegramType.DoubleWordSigned;
                case CommunicationObject.ObjFunctionType.value4byteunsigned:
                case CommunicationObject.ObjFunctionType.gen_gw_4byteunsigned:
                case CommunicationObject.ObjFunctionType.logic_4byteunsigned:
                case CommunicationObject.ObjFunctionType.value4byte_unsigned_internal:
                    return KNXTelegramType.DoubleWordUnsigned;
                case CommunicationObject.ObjFunctionType.time_for_server:
                case CommunicationObject.ObjFunctionType.value_time:
                case CommunicationObject.ObjFunctionType.value_time_internal:
                    return KNXTelegramType.time;
                case CommunicationObject.ObjFunctionType.date_for_server:
                case CommunicationObject.ObjFunctionType.value_date:
                case CommunicationObject.ObjFunctionType.value_date_internal:
                    return KNXTelegramType.date;
                case CommunicationObject.ObjFunctionType.value14byte:
                case CommunicationObject.ObjFunctionType.gen_gw_14byte:
                case CommunicationObject.ObjFunctionType.value14byte_internal:
                    return KNXTelegramType.String;

                case CommunicationObject.ObjFunctionType.rgb_3byte:
                case CommunicationObject.ObjFunctionType.rgb_3byte_fb:
                    return KNXTelegramType._3byteRGB;

                case CommunicationObject.ObjFunctionType.value8byteunsignedint:
                case CommunicationObject.ObjFunctionType.logic_8bytesunisgnedint:
                case CommunicationObject.ObjFunctionType.gen_gw_8bytesunisgnedint:
                case CommunicationObject.ObjFunctionType.value8byteunsignedint_internal:
                    return KNXTelegramType._8bytesUnsignedInt;
                case CommunicationObject.ObjFunctionType.value6bytemeter:
                case CommunicationObject.ObjFunctionType.logic_6bytemeter:
                case CommunicationObject.ObjFunctionType.gen_gw_6bytemeter:
                case CommunicationObject.ObjFunctionType.value6bytemeter_internal:
                    return KNXTelegramType._6Bytes_DPT229;
                case CommunicationObject.ObjFunctionType.rgb_4byte:
                case CommunicationObject.ObjFunctionType.rgb_4byte_fb:
                    return KNXTelegramType._6Bytes_DPT251;
            }
            // Every kind not listed above ends here, for example sec_sensor_bit, gen_gw_bit,
            // rgb_on_off and scenery_recall, so adding a new function kind without a case makes it
            // a one-bit telegram.
            return KNXTelegramType.Bit;
        }
    }
}
