/*
 * An RGB(W) lamp driven through bus groups: one group per colour channel, or a single 3-byte (RGB)
 * or 4-byte (RGBW) colour group, plus on/off and their feedbacks. The lamp widgets read its data
 * type and its main (on/off), actual-colour and presets objects at export.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
using commComponents;
using commComponents.CustomAttributes;
using commComponents.GlobalizedPropertyGrid;

namespace sysComponents
{
    /// <summary>
    /// The value is exported as rgb_data_type.
    /// </summary>
    public enum SysRGBLampType { RGB, RGB_3BYTE, RGBW, RGBW_4BYTE }

    /// <summary>
    /// Listed in the device menus under TIMELOGIC_GROUP.
    /// </summary>
    [UIComponentPriority(SysGenericObj.TIMELOGIC_GROUP, commonDefs.RGB_PRIORITY)]
    public class SysRGBLamp : SysGenericObj
    {
        /// <summary>
        /// The type decides which of the groups below are shown and linked. The groups come from
        /// SysXml.Write/Read, so init never leaves one null, which HasKNXGroup relies on.
        /// </summary>
        SysRGBLampType _type;
        KnxWriteGroup _on_off_group, _r_group, _g_group, _b_group, _w_group, _color_group;
        KnxReadGroup _on_off_fb_group, _color_fb_group;
        /// <summary>
        /// Both objects are built by generateCommunicationObj and stay null before the export.
        /// </summary>
        public CommunicationObject _actual_color_comm_object;
        public CommunicationObject _presets_comm_object;

        public override void init(XmlNode XmlCfg, string dir)
        {
            base.init(XmlCfg, dir);
            // A missing or non-integer rgb_type gives 0, which is RGB.
            _type = (SysRGBLampType)SysXml.Int(XmlCfg, "rgb_type", 0);
            _on_off_group = SysXml.Write(XmlCfg, "ETS_on_off_group");
            _on_off_fb_group = SysXml.Read(XmlCfg, "ETS_on_off_fb_group");
            _r_group = SysXml.Write(XmlCfg, "ETS_r_group");
            _g_group = SysXml.Write(XmlCfg, "ETS_g_group");
            _b_group = SysXml.Write(XmlCfg, "ETS_b_group");
            _w_group = SysXml.Write(XmlCfg, "ETS_w_group");
            _color_group = SysXml.Write(XmlCfg, "ETS_color_group");
            _color_fb_group = SysXml.Read(XmlCfg, "ETS_color_fb_group");
            updatePropertyEditorWhenSelected();
        }

        /// <summary>
        /// True when one colour group carries the whole colour (RGB_3BYTE, RGBW_4BYTE) instead of
        /// one group per channel.
        /// </summary>
        bool singleObject
        {
            get { return _type == SysRGBLampType.RGB_3BYTE || _type == SysRGBLampType.RGBW_4BYTE; }
        }

        /// <summary>
        /// For example, RGB shows r, g and b and hides w, color and color_fb; RGBW also shows w;
        /// RGB_3BYTE shows only color and color_fb. The base call comes last so the grid refresh
        /// sees the new flags.
        /// </summary>
        public override void updatePropertyEditorWhenSelected()
        {
            setBrowsable("r_group", !singleObject);
            setBrowsable("g_group", !singleObject);
            setBrowsable("b_group", !singleObject);
            setBrowsable("w_group", _type == SysRGBLampType.RGBW);
            setBrowsable("color_group", singleObject);
            setBrowsable("color_fb_group", singleObject);
            base.updatePropertyEditorWhenSelected();
        }

        /// <summary>
        /// Links the groups the type uses. Without an on/off group the main object is internal, so
        /// the widgets always find one; the actual colour and the presets are kept by the server.
        /// </summary>
        public override bool generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll)
        {
            // Picks the 4-byte colour functions over the 3-byte ones; in channel mode it also
            // decides whether w is linked.
            bool rgbw = _type == SysRGBLampType.RGBW || _type == SysRGBLampType.RGBW_4BYTE;
            CommunicationObject o;
            ((XmlElement)oggetto).SetAttribute("rgb_data_type", ((int)_type).ToString());
            // link fails when the group's addresses cannot all join one object. The export then
            // stops here.
            if (!link(_on_off_group, CommunicationObject.ObjFunctionType.rgb_on_off, comm_objects, ets_coll, oggetto, "main_comm_obj", out _main_comm_object))
                return false;
            // An empty on/off group leaves null, so an internal object still gets main_comm_obj.
            if (_main_comm_object == null)
                _main_comm_object = internalObj(CommunicationObject.ObjFunctionType.rgb_on_off, comm_objects, oggetto, "main_comm_obj");
            // Feedbacks are optional. Only the index attribute matters, so o is thrown away.
            if (!link(_on_off_fb_group, CommunicationObject.ObjFunctionType.rgb_on_off_fb, comm_objects, ets_coll, oggetto, "on_off_fb_comm_obj", out o))
                return false;
            // In single mode the channel groups are ignored even if they hold addresses. Because
            // of the short-circuit ||, the first failing link skips the attributes after it. For
            // example, RGBW_4BYTE links color as rgb_4byte and color_fb as rgb_4byte_fb.
            if (singleObject)
            {
                if (!link(_color_group, rgbw ? CommunicationObject.ObjFunctionType.rgb_4byte : CommunicationObject.ObjFunctionType.rgb_3byte, comm_objects, ets_coll, oggetto, "color_comm_obj", out o)
                    || !link(_color_fb_group, rgbw ? CommunicationObject.ObjFunctionType.rgb_4byte_fb : CommunicationObject.ObjFunctionType.rgb_3byte_fb, comm_objects, ets_coll, oggetto, "color_fb_comm_obj", out o))
                    return false;
            }
            else if (!link(_r_group, CommunicationObject.ObjFunctionType.rgb_R, comm_objects, ets_coll, oggetto, "r_comm_obj", out o)
                || !link(_g_group, CommunicationObject.ObjFunctionType.rgb_G, comm_objects, ets_coll, oggetto, "g_comm_obj", out o)
                || !link(_b_group, CommunicationObject.ObjFunctionType.rgb_B, comm_objects, ets_coll, oggetto, "b_comm_obj", out o)
                || (rgbw && !link(_w_group, CommunicationObject.ObjFunctionType.rgb_W, comm_objects, ets_coll, oggetto, "w_comm_obj", out o)))
                return false;
            // The actual colour is always internal and its width follows rgbw: RGB and RGB_3BYTE
            // get rgb_3byte. Each export call appends new objects to comm_objects.
            _actual_color_comm_object = internalObj(rgbw ? CommunicationObject.ObjFunctionType.rgb_4byte : CommunicationObject.ObjFunctionType.rgb_3byte, comm_objects, oggetto, "actual_color_comm_obj");
            _presets_comm_object = internalObj(CommunicationObject.ObjFunctionType.logic_byte, comm_objects, oggetto, "presets_comm_obj");
            return true;
        }

        /// <summary>
        /// All eight groups are checked whatever the type, so a group hidden by the current type
        /// still counts as used.
        /// </summary>
        public override bool HasKNXGroup(string knxGroup)
        {
            foreach (KnxGroupAddress g in new KnxGroupAddress[] { _on_off_group, _on_off_fb_group, _r_group, _g_group, _b_group, _w_group, _color_group, _color_fb_group })
                if (g.hasKNXGroup(knxGroup))
                    return true;
            return false;
        }

        [Browsable(true), PropertyOrder(10), TypeConverter(typeof(MyEnumExpandableConverter))]
        public SysRGBLampType type
        {
            get { return _type; }
            // Writes rgb_type as its integer, the form init reads back, then shows or hides the
            // group rows to match the new type.
            set
            {
                _type = value;
                setAttr("rgb_type", (int)value);
                updatePropertyEditorWhenSelected();
            }
        }

        [Browsable(true), PropertyOrder(30), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxWriteGroupEditor), typeof(UITypeEditor))]
        public KnxWriteGroup on_off_group
        {
            get { return _on_off_group; }
            // setAttr stores the group's invariant string form under the ETS_ attribute that init
            // reads.
            set { _on_off_group = value; setAttr("ETS_on_off_group", value); }
        }

        [Browsable(true), PropertyOrder(31), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxReadGroupEditor), typeof(UITypeEditor))]
        public KnxReadGroup on_off_fb_group
        {
            get { return _on_off_fb_group; }
            set { _on_off_fb_group = value; setAttr("ETS_on_off_fb_group", value); }
        }

        [Browsable(true), PropertyOrder(32), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxWriteGroupEditor), typeof(UITypeEditor))]
        public KnxWriteGroup r_group
        {
            get { return _r_group; }
            set { _r_group = value; setAttr("ETS_r_group", value); }
        }

        [Browsable(true), PropertyOrder(33), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxWriteGroupEditor), typeof(UITypeEditor))]
        public KnxWriteGroup g_group
        {
            get { return _g_group; }
            set { _g_group = value; setAttr("ETS_g_group", value); }
        }

        [Browsable(true), PropertyOrder(34), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxWriteGroupEditor), typeof(UITypeEditor))]
        public KnxWriteGroup b_group
        {
            get { return _b_group; }
            set { _b_group = value; setAttr("ETS_b_group", value); }
        }

        [Browsable(true), PropertyOrder(35), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxWriteGroupEditor), typeof(UITypeEditor))]
        public KnxWriteGroup w_group
        {
            get { return _w_group; }
            // Shown only for RGBW; RGBW_4BYTE carries white inside color_group.
            set { _w_group = value; setAttr("ETS_w_group", value); }
        }

        [Browsable(true), PropertyOrder(36), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxWriteGroupEditor), typeof(UITypeEditor))]
        public KnxWriteGroup color_group
        {
            get { return _color_group; }
            set { _color_group = value; setAttr("ETS_color_group", value); }
        }

        /// <summary>
        /// Shown and linked only in single mode, as the feedback of color_group.
        /// </summary>
        [Browsable(true), PropertyOrder(37), TypeConverter(typeof(KnxGroupAddressConverter)), Editor(typeof(KnxReadGroupEditor), typeof(UITypeEditor))]
        public KnxReadGroup color_fb_group
        {
            get { return _color_fb_group; }
            set { _color_fb_group = value; setAttr("ETS_color_fb_group", value); }
        }
    }
}
