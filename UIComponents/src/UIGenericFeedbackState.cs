/*
 * Holds one state of a UIGenericFeedback: a threshold that the feedback value is matched against,
 * plus a label, colors, text or icon, and optional normal and hold commands for that state. The
 * parent's data_type decides whether the threshold is numeric or a string, and its gr_type decides
 * whether the state shows text or an icon. init loads the state from an XML element, and
 * updateNode or updateNodeForServer write it back, so attribute names must stay in step across the
 * three. updateProperties shows or hides properties in the property grid to match these settings;
 * the parent, send_string and use_hold_command setters rerun it.
 */
using System;
using System.Text;
using System.Xml;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using commComponents;
using commComponents.GlobalizedPropertyGrid;
using commComponents.ModColorDialog;
using static commComponents.GenericCommandDesc;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Globalization;
using Newtonsoft.Json;

namespace UIComponents
{
  public class UIGenericFeedbackState : GlobalizedObject
  {
    

    /// <summary>
    /// Position of this state within the parent's states list, set from the list count when the
    /// state is created and stored as the "index" XML attribute.
    /// </summary>
    int _index;
    string _name;
    /// <summary>
    /// Numeric threshold, used when the parent's data type is neither _14byte, _date nor _time; its
    /// setter range-checks it against that data type.
    /// </summary>
    double _thresold;
    /// <summary>
    /// String threshold, used instead of _thresold for the _14byte, _date and _time data types; it
    /// is saved under the same "thresold" XML attribute.
    /// </summary>
    string _text_thresold;
    string _text;
    /// <summary>
    /// Font size for text states, kept between 1 and 1000 by the font_size setter and stored as
    /// "text_size" in XML.
    /// </summary>
    int _text_size = 20;
    string _icon;
    [JsonIgnore]
    MyColor _text_color;
    [JsonIgnore]
    MyColor _bg_color;
    /// <summary>
    /// Comparison rule applied to the string threshold; it is written to XML only for the
    /// string-like data types.
    /// </summary>
    UIGenericFeedbackStateCriteria _criteria;
    /// <summary>
    /// Exposed as send_string and stored in XML as "read_string" ("1" or "0").
    /// </summary>
    bool _send_string;

    /// <summary>
    /// Hidden from the property grid, but as a public property without JsonIgnore it is still
    /// included in JSON output.
    /// </summary>
    [Browsable(false)]
    [PropertyOrder(101)]
    public string hold_parameters {
      get => _hold_cmd_parameters;
      set => _hold_cmd_parameters = value;
    }

    /// <summary>
    /// Writes this state into an XML element as attributes. Which threshold is written depends on
    /// the parent's data type, and either icon or text plus text_size is written, depending on
    /// gr_type. Command attributes are written only when the stored id and code resolve to a known
    /// command, so an unresolved command leaves them out and init later falls back to its defaults.
    /// Needs _parent to be set.
    /// </summary>
    public void updateNode(ref XmlElement node)
    {
      node.SetAttribute("label", _name);
      node.SetAttribute("index", _index.ToString());
      // _14byte, _date and _time carry a string threshold together with its criteria and
      // read_string flag; any other data type writes only the numeric threshold.
      if (_parent.data_type == UIGenericFeedbackDataType._14byte || _parent.data_type == UIGenericFeedbackDataType._date || _parent.data_type == UIGenericFeedbackDataType._time)
      {
        node.SetAttribute("thresold", _text_thresold);
        node.SetAttribute("criteria", ((int)_criteria).ToString());
        node.SetAttribute("read_string", _send_string ? "1" : "0");
      }
      else node.SetAttribute("thresold", _thresold.ToString(CultureInfo.InvariantCulture));
      node.SetAttribute("bg_color", _bg_color.ToString());
      node.SetAttribute("text_color", _text_color.ToString());
      if (_parent.gr_type == UIGenericFeedbackGrType.Graphic)
        node.SetAttribute("icon", _icon);
      else
      {
        node.SetAttribute("text", _text);
        node.SetAttribute("text_size", _text_size.ToString());
      }
      if (normal_command != null)
      {
        node.SetAttribute("normal_command_id", _normal_command_id);
        node.SetAttribute("normal_command_code", _normal_command_code.ToString());
        // Converts the parameters to bytes with the default encoding and reads those bytes back as
        // code page 1252 text before storing them.
        node.SetAttribute("normal_parameters", Encoding.GetEncoding(1252).GetString(Encoding.Default.GetBytes(_normal_cmd_parameters)));
      }
      // Written whether or not a hold command is set, so init can restore the flag on its own.
      node.SetAttribute("use_hold_command", _use_hold_command ? "1" : "0");
      if (hold_command != null)
      {
        node.SetAttribute("hold_command_id", _hold_command_id);
        node.SetAttribute("hold_command_code", _hold_command_code.ToString());
        node.SetAttribute("hold_parameters", Encoding.GetEncoding(1252).GetString(Encoding.Default.GetBytes(_hold_cmd_parameters)));
      }
    }
    /// <summary>
    /// Writes the same attributes as updateNode, plus "comm_object" and "hold_comm_object" next to
    /// each resolved command. The parameter strings are written as they are stored, with no code
    /// page conversion.
    /// </summary>
    public void updateNodeForServer(ref XmlElement node)
    {
      node.SetAttribute("label", _name);
      node.SetAttribute("index", _index.ToString());
      if (_parent.data_type == UIGenericFeedbackDataType._14byte || _parent.data_type == UIGenericFeedbackDataType._date || _parent.data_type == UIGenericFeedbackDataType._time)
      {
        node.SetAttribute("thresold", _text_thresold);
        node.SetAttribute("criteria", ((int)_criteria).ToString());
        node.SetAttribute("read_string", _send_string ? "1" : "0");
      }
      else node.SetAttribute("thresold", _thresold.ToString(CultureInfo.InvariantCulture));
      node.SetAttribute("bg_color", _bg_color.ToString());
      node.SetAttribute("bg_color", _bg_color.ToString());
      node.SetAttribute("text_color", _text_color.ToString());
      if (_parent.gr_type == UIGenericFeedbackGrType.Graphic)
        node.SetAttribute("icon", _icon);
      else
      {
        node.SetAttribute("text", _text);
        node.SetAttribute("text_size", _text_size.ToString());
      }
      if (normal_command != null)
      {
        node.SetAttribute("normal_command_id", _normal_command_id);
        node.SetAttribute("normal_command_code", _normal_command_code.ToString());
        node.SetAttribute("normal_parameters", _normal_cmd_parameters);
        // comm_obj and hold_comm_obj are public fields that this class does not set itself, so
        // they are written as whatever value they were given, which is 0 unless assigned.
        node.SetAttribute("comm_object", comm_obj.ToString());
      }
      node.SetAttribute("use_hold_command", _use_hold_command ? "1" : "0");
      if (hold_command != null)
      {
        node.SetAttribute("hold_command_id", _hold_command_id);
        node.SetAttribute("hold_command_code", _hold_command_code.ToString());
        node.SetAttribute("hold_parameters", _hold_cmd_parameters);
        node.SetAttribute("hold_comm_object", hold_comm_obj.ToString());
      }
    }
    /// <summary>
    /// Owning feedback. Also reachable through the parent property; writing the field directly
    /// skips the visibility refresh that the property setter runs.
    /// </summary>
    [JsonIgnore]
    public UIGenericFeedback _parent;
    /// <summary>
    /// The command id and code are kept separately and combined into the lookup key "id-code" by
    /// normal_command; with no command they hold "" and -1.
    /// </summary>
    string _normal_command_id;
    int _normal_command_code;
    string _normal_cmd_parameters;
    /// <summary>
    /// Communication object number written only by updateNodeForServer.
    /// </summary>
    public int comm_obj;
    bool _use_hold_command;
    string _hold_command_id;
    int _hold_command_code;
    string _hold_cmd_parameters;
    public int hold_comm_obj;
    /// <summary>
    /// Builds a state with no parent, for example for deserialization. updateProperties is not
    /// called here, so grid visibility stays as the attributes last left it until parent is
    /// assigned.
    /// </summary>
    public UIGenericFeedbackState()
    {
      _bg_color = new MyColor("20,74,129");
      _text_color = new MyColor("255,255,255");
      _text_size = 20;
      _name = Resources.UIGenericFeedbackState.Default_name;
    }
    /// <summary>
    /// Assigning through the parent property already runs updateProperties once; the call at the
    /// end runs it again after the defaults are set. The index becomes the current state count, so
    /// with 3 existing states the new one gets index 3.
    /// </summary>
    public UIGenericFeedbackState(UIGenericFeedback s_parent)
    {
      parent = s_parent;
      if (_parent.states == null)
        _index = 0;
      else
        _index = _parent.states.Count;
      _bg_color = new MyColor("20,74,129");
      _text_color = new MyColor("255,255,255");
      _text_size = 20;
      _name = Resources.UIGenericFeedbackState.Default_name;
      updateProperties();
    }

    /// <summary>
    /// name and thresold are set through their properties, so the threshold is range-checked
    /// against the parent's data type; an out-of-range value shows a message box and leaves the
    /// threshold at 0.
    /// </summary>
    public UIGenericFeedbackState(UIGenericFeedback s_parent, string s_name, int s_thresold)
    {
      parent = s_parent;
      if (_parent.states == null)
        _index = 0;
      else
        _index = _parent.states.Count;
      name = s_name;
      thresold = s_thresold;
      _bg_color = new MyColor("20,74,129");
      _text_color = new MyColor("255,255,255");
      _text_size = 20;
      updateProperties();
    }
    /// <summary>
    /// Overload for the string-like data types: the threshold is stored as text, with no range
    /// check.
    /// </summary>
    public UIGenericFeedbackState(UIGenericFeedback s_parent, string s_name, string s_thresold)
    {
      parent = s_parent;
      if (_parent.states == null)
        _index = 0;
      else
        _index = _parent.states.Count;
      name = s_name;
      text_thresold = s_thresold;

      _bg_color = new MyColor("20,74,129");
      _text_color = new MyColor("255,255,255");
      _text_size = 20;
      updateProperties();
    }

    /// <summary>
    /// Loads this state from an XML element written by updateNode. _parent must already be set,
    /// because data_type and gr_type decide how attributes are read. "label" and "index" are
    /// required: if one is missing, the indexer returns null and .Value throws. Most optional
    /// attributes fall back to defaults, but criteria and use_hold_command keep their current
    /// values when absent.
    /// </summary>
    public void init(XmlNode node)
    {
      XmlElement e = (XmlElement)node;
      _name = node.Attributes["label"].Value;
      _index = int.Parse(node.Attributes["index"].Value);
      if (node.Attributes["thresold"] != null)
      {
        if (_parent.data_type == UIGenericFeedbackDataType._14byte || _parent.data_type == UIGenericFeedbackDataType._date || _parent.data_type == UIGenericFeedbackDataType._time)
          _text_thresold = node.Attributes["thresold"].Value;
        else
        {
          _thresold = 0;
          // The '.' written by updateNode is swapped for the current culture's separator before
          // parsing with that culture; with a ',' culture, "12.5" becomes "12,5" and parses as
          // 12.5. If parsing fails, TryParse leaves _thresold at 0. The value is not range-checked
          // here.
          double.TryParse(node.Attributes["thresold"].Value.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), out _thresold);
        }
      }
      if (node.Attributes["criteria"] != null)
        _criteria = (UIGenericFeedbackStateCriteria)int.Parse(node.Attributes["criteria"].Value);

      if (node.Attributes["bg_color"] != null)
        _bg_color = new MyColor(node.Attributes["bg_color"].Value);
      else
        _bg_color = new MyColor("20,74,129");
      if (node.Attributes["text_color"] != null)
        _text_color = new MyColor(node.Attributes["text_color"].Value);
      else
        _text_color = new MyColor("255,255,255");
      // Graphic states read only the icon. Text states read text, text_size (default 20) and
      // read_string, so read_string is not read back for a Graphic state even though updateNode
      // writes it.
      if (_parent.gr_type == UIGenericFeedbackGrType.Graphic)
      {
        if (node.Attributes["icon"] != null)
          _icon = node.Attributes["icon"].Value;
      }
      else
      {
        if (node.Attributes["text"] != null)
          _text = node.Attributes["text"].Value;
        if (node.Attributes["text_size"] != null)
          _text_size = int.Parse(node.Attributes["text_size"].Value);
        else
          _text_size = 20;
        if (node.Attributes["read_string"] != null)
          _send_string = node.Attributes["read_string"].Value == "1" ? true : false;
        else
          _send_string = false;
      }
      if (node.Attributes["normal_command_id"] != null)
        _normal_command_id = node.Attributes["normal_command_id"].Value;
      else
        _normal_command_id = "";
      // A missing code falls back to -1, which together with an empty id gives the key "--1" in
      // normal_command.
      if (node.Attributes["normal_command_code"] != null)
        _normal_command_code = int.Parse(node.Attributes["normal_command_code"].Value);
      else
        _normal_command_code = -1;
      if (node.Attributes["normal_parameters"] != null)
      {
        _normal_cmd_parameters = node.Attributes["normal_parameters"].Value;
      }
      else
        _normal_cmd_parameters = "";
      if (node.Attributes["use_hold_command"] != null)
        _use_hold_command = node.Attributes["use_hold_command"].Value == "1" ? true : false;

      if (node.Attributes["hold_command_id"] != null)
        _hold_command_id = node.Attributes["hold_command_id"].Value;
      else
        _hold_command_id = "";
      if (node.Attributes["hold_command_code"] != null)
        _hold_command_code = int.Parse(node.Attributes["hold_command_code"].Value);
      else
        _hold_command_code = -1;
      if (node.Attributes["hold_parameters"] != null)
       {
        _hold_cmd_parameters = node.Attributes["hold_parameters"].Value;
       }
      else
        _hold_cmd_parameters = "";
      // Refreshes property grid visibility after the parent-dependent fields have been loaded.
      updateProperties();
    }

    /// <summary>
    /// Shows or hides properties in the property grid by fetching each property's
    /// BrowsableAttribute through TypeDescriptor and setting its non-public field, named by
    /// Utilities.BrowsableField, through reflection. The hold_command visibility follows
    /// use_hold_command even without a parent. Everything else needs _parent and is skipped while
    /// it is null. The property names passed as strings must match the public property names below,
    /// or the descriptor lookup returns null.
    /// </summary>
    public void updateProperties()
    {
      if (_use_hold_command)
      {
        var desc = TypeDescriptor.GetProperties(this)["hold_command"];
        BrowsableAttribute attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
        System.Reflection.FieldInfo descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        descField.SetValue(attrib, true);
      }
      else
      {
        var desc = TypeDescriptor.GetProperties(this)["hold_command"];
        BrowsableAttribute attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
        System.Reflection.FieldInfo descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        descField.SetValue(attrib, false);
      }
      if (_parent == null) return;
      // bg_color is offered only when the parent uses a background.
      if (_parent.use_background)
      {
        var desc = TypeDescriptor.GetProperties(this)["bg_color"];
        BrowsableAttribute attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
        System.Reflection.FieldInfo descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        descField.SetValue(attrib, true);
      }
      else
      {
        var desc = TypeDescriptor.GetProperties(this)["bg_color"];
        BrowsableAttribute attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
        System.Reflection.FieldInfo descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        descField.SetValue(attrib, false);
      }
      // Graphic mode offers the icon and hides text and font_size, and Text mode does the reverse.
      if (_parent.gr_type == UIGenericFeedbackGrType.Graphic)
      {
        var desc = TypeDescriptor.GetProperties(this)["icon"];
        BrowsableAttribute attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
        System.Reflection.FieldInfo descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        descField.SetValue(attrib, true);
        desc = TypeDescriptor.GetProperties(this)["text"];
        attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
        descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        descField.SetValue(attrib, false);
        desc = TypeDescriptor.GetProperties(this)["font_size"];
        attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
        descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        descField.SetValue(attrib, false);
      }
      else
      {
        var desc = TypeDescriptor.GetProperties(this)["icon"];
        BrowsableAttribute attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
        System.Reflection.FieldInfo descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        descField.SetValue(attrib, false);
        desc = TypeDescriptor.GetProperties(this)["text"];
        attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
        descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        descField.SetValue(attrib, true);
        desc = TypeDescriptor.GetProperties(this)["font_size"];
        attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
        descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        descField.SetValue(attrib, true);
      }
      // String-like data types hide the numeric threshold. In Text mode, turning send_string on
      // hides text_thresold, text and criteria, since the state then shows the received string.
      // Numeric data types show only thresold and hide criteria and send_string.
      switch (_parent.data_type)
      {
        case UIGenericFeedbackDataType._14byte:
        case UIGenericFeedbackDataType._date:
        case UIGenericFeedbackDataType._time:
          {
            var desc = TypeDescriptor.GetProperties(this)["thresold"];
            BrowsableAttribute attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
            System.Reflection.FieldInfo descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            descField.SetValue(attrib, false);
            if (_parent.gr_type == UIGenericFeedbackGrType.Text)
            {
              desc = TypeDescriptor.GetProperties(this)["text_thresold"];
              attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
              descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
              descField.SetValue(attrib, !send_string);
              desc = TypeDescriptor.GetProperties(this)["text"];
              attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
              descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
              descField.SetValue(attrib, !send_string);
              desc = TypeDescriptor.GetProperties(this)["criteria"];
              attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
              descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
              descField.SetValue(attrib, !send_string);
              desc = TypeDescriptor.GetProperties(this)["send_string"];
              attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
              descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
              descField.SetValue(attrib, true);
            }
            else
            {
              desc = TypeDescriptor.GetProperties(this)["text_thresold"];
              attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
              descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
              descField.SetValue(attrib, true);
              desc = TypeDescriptor.GetProperties(this)["send_string"];
              attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
              descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
              descField.SetValue(attrib, false);
              desc = TypeDescriptor.GetProperties(this)["criteria"];
              attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
              descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
              descField.SetValue(attrib, true);
            }
          }
          break;
        default:
          {
            var desc = TypeDescriptor.GetProperties(this)["text_thresold"];
            BrowsableAttribute attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
            System.Reflection.FieldInfo descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            descField.SetValue(attrib, false);
            desc = TypeDescriptor.GetProperties(this)["thresold"];
            attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
            descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            descField.SetValue(attrib, true);
            desc = TypeDescriptor.GetProperties(this)["criteria"];
            attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
            descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            descField.SetValue(attrib, false);
            desc = TypeDescriptor.GetProperties(this)["send_string"];
            attrib = (BrowsableAttribute)desc.Attributes[typeof(BrowsableAttribute)];
            descField = attrib.GetType().GetField(commComponents.Utilities.BrowsableField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            descField.SetValue(attrib, false);
          }
          break;
      }
    }
    [Browsable(false)]
    [PropertyOrder(1)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }

    [PropertyOrder(2)]
    [Browsable(true)]
    public string name
    {
      get { return _name; }
      set
      {
        _name = value;

      }
    }
    [PropertyOrder(3)]
    [TypeConverter(typeof(MyBoolConverter))]
    [Browsable(true)]
    public bool send_string {
      // Turning the flag on also replaces the state's text with "KNX string"; turning it off
      // leaves the text as it is. Either way, visibility is refreshed.
      get => _send_string ;
      set {
        _send_string = value ;
        if (_send_string) text = "KNX string";
        updateProperties();
      }
    }
    [PropertyOrder(4)]
    [Browsable(true)]
    public double thresold
    {
      get { return _thresold; }
      // Rejects values outside the range of the parent's data type by showing a message box and
      // keeping the old threshold. For example, with _byte, 300 is rejected and 200 is stored, and
      // _bit accepts only 0 or 1. Data types not listed, and states with no parent, accept any
      // value.
      set {
        bool found = false;
        if (_parent != null)
        {
          switch (_parent.data_type)
          {
            case UIGenericFeedbackDataType._bit:
              if (value != 0 && value != 1) found = true;
              break;
            case UIGenericFeedbackDataType._byte:
              if (value < 0 || value > 255) found = true;
              break;
            case UIGenericFeedbackDataType._byteSign:
              if (value < -128 || value > 127) found = true;
              break;
            case UIGenericFeedbackDataType._2byte:
              if (value < 0 || value > 65535) found = true;
              break;
            case UIGenericFeedbackDataType._2byteSign:
              if (value < -32768 || value > 32767) found = true;
              break;
            case UIGenericFeedbackDataType._4byte:
              if (value < 0 || value > 4294967295) found = true;
              break;
            case UIGenericFeedbackDataType._4byteSign:
              if (value < -2147483648 || value > 2147483647) found = true;
              break;
          }
        }
        if (found) { 
          MessageBox.Show(Resources.UIGenericFeedbackState.invalid_value);
          return;
        }
        _thresold = value; }
    }
    [Browsable(true)]
    [PropertyOrder(5)]
    public string text_thresold
    {
      get { return _text_thresold; }
      set { _text_thresold = value; }
    }

    [TypeConverter(typeof(MyEnumExpandableConverter))]
    [PropertyOrder(6)]
    [Browsable(true)]
    public UIGenericFeedbackStateCriteria criteria
    {
      get { return _criteria; }
      set { _criteria = value; }
    }

    [Browsable(false)]
    [PropertyOrder(7)]
    public string text
    {
      get { return _text; }
      set { _text = value; }
    }
    [PropertyOrder(8)]
    [Browsable(false)]
    public int font_size {
      get => _text_size;
      set {
        // Clamps to 1..1000: 0 is stored as 1, and 5000 as 1000.
        if (value > 1000) value = 1000;
        if (value < 1) value = 1;
        _text_size = value;
      }
    }

    [TypeConverter(typeof(FontTypeConverter))]
    [Editor(typeof(FontSelEditor), typeof(UITypeEditor))]
    [PropertyOrder(10)]
    [Browsable(false)]
    public string icon
    {
      get { return _icon; }
      set { _icon = value; }
    }

    /// <summary>
    /// The DefaultValue strings match the colors that the constructors assign.
    /// </summary>
    [PropertyOrder(15)]
    [DefaultValue(typeof(MyColor), "255,255,255")]
    [Browsable(true)]
    [JsonIgnore]
    [Editor(typeof(MyColorEditor),
                typeof(UITypeEditor))]
    public MyColor text_color
    {
      get { return _text_color; }
      set { _text_color = value; }
    }
    [Browsable(true)]
    [Editor(typeof(MyColorEditor),
                typeof(UITypeEditor))]
    [DefaultValue(typeof(MyColor), "20,74,129")]
    [PropertyOrder(20)]
    [JsonIgnore]
    public MyColor bg_color
    {
      get { return _bg_color; }
      set { _bg_color = value; }
    }
    [Browsable(false)]
    [JsonIgnore]
    [PropertyOrder(30)]
    public UIGenericFeedback parent {
      get => _parent;
      // Assigning the parent reruns updateProperties so the grid matches the new parent's data and
      // graphic type.
      set {
        _parent = value;
        updateProperties();
      }
    }
    [Editor(typeof(GenericCommandEditor), typeof(UITypeEditor))]
    [Browsable(true)]
    [PropertyOrder(80)]
    [JsonIgnore]
    public GenericCommandDesc normal_command {
      // Looks up the command by the key id + "-" + code in commonDefs.commandDescs; for id "abc"
      // and code 5 the key is "abc-5". A missing key returns null, and updateNode then leaves out
      // the normal command attributes.
      get {
        string cmd_id = _normal_command_id + "-" + _normal_command_code;
        if (commonDefs.commandDescs.ContainsKey(cmd_id))
          return commonDefs.commandDescs[cmd_id];
        return null;
      }
      set {
        // Only the id and code are stored; assigning null resets them to "" and -1 so that the
        // lookup fails and the getter returns null.
        if (value != null) {
          _normal_command_id = value.id;
          _normal_command_code = value.command_code;
        }
        else {
          _normal_command_id = "";
          _normal_command_code = -1;
        }
      }
    }

    [Browsable(false)]
    [PropertyOrder(101)]
    public string normal_parameters {
      get => _normal_cmd_parameters;
      set => _normal_cmd_parameters = value;
    }

    [TypeConverter(typeof(MyBoolConverter))]
    [PropertyOrder(81)]
    [Browsable(true)]
    public bool use_hold_command {
      get => _use_hold_command;
      // Also toggles whether hold_command is offered in the property grid.
      set {
        _use_hold_command = value;
        updateProperties();
      }
    }

    [JsonIgnore]
    [Editor(typeof(GenericCommandEditor), typeof(UITypeEditor))]
    [PropertyOrder(82)]
    [Browsable(true)]
    public GenericCommandDesc hold_command
    {
      get
      {
        // Resolves the hold command in the same way as normal_command, from the stored hold id and
        // code.
        string cmd_id = _hold_command_id + "-" + _hold_command_code;
        if (commonDefs.commandDescs.ContainsKey(cmd_id))
          return commonDefs.commandDescs[cmd_id];
        return null;
      }
      set
      {
        if (value != null)
        {
          _hold_command_id = value.id;
          _hold_command_code = value.command_code;
        }
        else
        {
          _hold_command_id = "";
          _hold_command_code = -1;
        }
      }
    }
  }
}
