/*
 * Holds a camera object's connection and stream settings and keeps them in step with its XML node.
 * init reads each optional attribute with a default. Each property setter writes its value back to
 * the same node, and the address, port and path setters also rebuild "urlext" or "urlloc" and push
 * a URL to the UI through proxy_call. Setting model applies a preset of image path, ports,
 * timestamp mode and RTSP flag for that model and rewrites all the derived attributes. The setters
 * write through my_node, so init must have run first.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms;
using System.Reflection;

using commComponents;
using commComponents.GlobalizedPropertyGrid;
using commComponents.CustomAttributes;

namespace UIComponents {  
    #region UICamera model
    
    /// <summary>
    /// Each private field mirrors one XML attribute of the node. The enum fields start at their
    /// zero value and both ports start at 80 until init overwrites them.
    /// </summary>
    [UIComponentPriority(30, 10)]
    public class UICamera : UIflashObj {
        private UICameraModel _model = 0;
        private string _extaddress;
        private string _locaddress;
        private uint _extport = 80;
        private uint _locport = 80;
        private bool _searchLocal;
        private string _username;
        private string _password;
        private string _path_to_img;
        private UICameraNativeResolution _native_res = 0;
        private UICameraTimestampMode _add_timestamp = 0;
        private bool _use_rtsp = false;
        private bool _audio_stream_on = false;

        /// <summary>
        /// The base init runs first, and my_node is used below once it returns. A missing "model"
        /// attribute is filled in with Generic and written back, so the node always carries a model
        /// after init.
        /// </summary>
        public override void init(XmlNode XmlCfg, int page, int funct) {
            base.init(XmlCfg, page, funct);
            if (XmlCfg.Attributes["model"] != null) {
                _model = (UICameraModel)Int32.Parse(XmlCfg.Attributes["model"].Value);
            } else {
                _model = UICameraModel.Generic;
                (my_node as XmlElement).SetAttribute("model", ((int)_model).ToString());
            }
            
            // Only "1" or "True" switches this on. An absent or different value leaves _use_rtsp
            // at its current value, which is false for a new object.
            if (XmlCfg.Attributes["use_rtsp"] != null) {
                if (XmlCfg.Attributes["use_rtsp"].Value == "1" || XmlCfg.Attributes["use_rtsp"].Value == "True")
                    _use_rtsp = true;
            }
            
            if (XmlCfg.Attributes["stream_audio_enabled"] != null) {
                if (XmlCfg.Attributes["stream_audio_enabled"].Value == "1" || XmlCfg.Attributes["stream_audio_enabled"].Value == "True")
                    _audio_stream_on = true;
            }
            
            if (XmlCfg.Attributes["extaddress"] != null) {
                _extaddress = XmlCfg.Attributes["extaddress"].Value;
            }
            

            // A missing port falls back to 80. A present value that is negative or non-numeric
            // makes UInt32.Parse throw.
            if (XmlCfg.Attributes["extport"] != null) {
                _extport = UInt32.Parse(XmlCfg.Attributes["extport"].Value);
            } else {
                _extport = 80;
            }

            if (XmlCfg.Attributes["locaddress"] != null) {
                _locaddress = XmlCfg.Attributes["locaddress"].Value;
            }
            

            if (XmlCfg.Attributes["locport"] != null) {
                _locport = UInt32.Parse(XmlCfg.Attributes["locport"].Value);
            } else {
                _locport = 80;
            }
            
            // Reset before the check so that an absent or unrecognized value always ends up false,
            // even when init runs again.
            _searchLocal = false;
            if (XmlCfg.Attributes["searchLocal"] != null) {
                if (XmlCfg.Attributes["searchLocal"].Value == "1" || XmlCfg.Attributes["searchLocal"].Value == "True")
                    _searchLocal = true;
            }

            // username and password are copied as given, and they stay null when the attributes
            // are absent.
            if (XmlCfg.Attributes["username"] != null) {
                _username = XmlCfg.Attributes["username"].Value;
            }
            

            if (XmlCfg.Attributes["password"] != null) {
                _password = XmlCfg.Attributes["password"].Value;
            }
            

            if (XmlCfg.Attributes["path_to_img"] != null) {
                _path_to_img = XmlCfg.Attributes["path_to_img"].Value;
            }
            
            // The integer is cast to the enum without a range check, so any number is accepted. A
            // missing attribute defaults to r320x240.
            if (XmlCfg.Attributes["native_res"] != null) {
                _native_res = (UICameraNativeResolution)Int32.Parse(XmlCfg.Attributes["native_res"].Value);
            } else _native_res = UICameraNativeResolution.r320x240;

            // Timestamp mode defaults to enabled when the attribute is absent.
            _add_timestamp = UICameraTimestampMode.enabled;
            if (XmlCfg.Attributes["add_timestamp"] != null)
            {
                // retro compatibility, modified Attribute from bool to int
                if (XmlCfg.Attributes["add_timestamp"].Value == "False")
                    XmlCfg.Attributes["add_timestamp"].Value = "0";
                if (XmlCfg.Attributes["add_timestamp"].Value == "True")
                    XmlCfg.Attributes["add_timestamp"].Value = "1";
            
                // Older nodes stored "True"/"False"; those values are rewritten in the XML to
                // "1"/"0" before parsing, so the node is upgraded in place and the cast reads a
                // number. "True" becomes 1 and is then cast to the timestamp enum.
                _add_timestamp = (UICameraTimestampMode)Int32.Parse(XmlCfg.Attributes["add_timestamp"].Value);
            }
            
            
        }

        /// <summary>
        /// Runs after the base update so that, for this call, Scala ends up hidden whatever the
        /// base set. The refresh then redraws the grid.
        /// </summary>
        public override void updatePropertyEditorWhenSelected() {
            base.updatePropertyEditorWhenSelected();

            // hide property Scala from properties window when this object is selected

            PropertyDescriptor d = TypeDescriptor.GetProperties(this)["Scala"];
            BrowsableAttribute a = (BrowsableAttribute)d.Attributes[typeof(BrowsableAttribute)];
            FieldInfo field = a.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
            field.SetValue(a, false);

            propEditorRefresh();
        }

        /// <summary>
        /// Camera objects report no pin-code support.
        /// </summary>
        public override Boolean SupportPinCode() {
            return false;
        }

        // properties

        [Browsable(true)]
        [TypeConverter(typeof(MyEnumExpandableConverter))]
        [PropertyOrder(28)]
        public UICameraModel model {
            get { return _model; }
            set {
                // Checks the previous model before it is overwritten. The gateway case is the only
                // one that sets the external port to 12000, so leaving it puts the external port
                // back to 80; if the new model is the gateway again, its case sets 12000 once
                // more.
                if (_model == UICameraModel.TCS_gateway)
                    _extport = 80;
                _model = value;
                (my_node as XmlElement).SetAttribute("model", ((int)value).ToString());
                 // set default values
                _locport = 80;
                // Before the switch the local port is reset to 80 for every model. Models with no
                // case here keep their old path, timestamp and RTSP flag. After the switch the
                // path, external address, both ports, both URLs, the RTSP flag and the timestamp
                // are written to the node in every case, and the external URL is pushed to the UI.
                switch (_model) {
                    // Each snapshot-style case sets its image path, enables the timestamp and
                    // turns RTSP off, while the local port stays at the 80 set before the switch.
                    case UICameraModel.Axis_JPG: {
                        _path_to_img = "axis-cgi/jpg/image.cgi";
                         _add_timestamp = UICameraTimestampMode.enabled;
                        _use_rtsp = false;
                    } break;
                    case UICameraModel.Mobotix: {
                        _path_to_img = "record/current.jpg";
                        _add_timestamp = UICameraTimestampMode.enabled;
                        _use_rtsp = false;
                    } break;
                    case UICameraModel.DLink: {
                        _path_to_img = "cgi-bin/video.jpg";
                        _add_timestamp = UICameraTimestampMode.enabled;
                        _use_rtsp = false;
                    } break;
                    case UICameraModel.DLink2: {
                        _path_to_img = "image.jpg";
                        _add_timestamp = UICameraTimestampMode.enabled;
                        _use_rtsp = false;
                    } break;
                    case UICameraModel._2NCamera: {
                        _path_to_img = "enu/camera640x480.jpg";
                        _add_timestamp = UICameraTimestampMode.enabled;
                        _use_rtsp = false;
                    } break;
                    case UICameraModel.Sanyo: {
                        _path_to_img = "liveimg.cgi?serverpush=0&jpeg=1&stream=1";
                        _add_timestamp = UICameraTimestampMode.enabled;
                        _use_rtsp = false;
                    } break;
                    case UICameraModel.SanyoVDC: {
                        _path_to_img = "liveimg.cgi?serverpush=0&jpeg=1&stream=3";
                        _add_timestamp = UICameraTimestampMode.enabled;
                        _use_rtsp = false;
                    } break;
                    case UICameraModel.Aviosys: {
                        _path_to_img = "Jpeg/CamImg.jpg";
                        _add_timestamp = UICameraTimestampMode.enabled;
                        _use_rtsp = false;
                    } break;
                    case UICameraModel.Benke: {
                        _path_to_img = "jpg/image.jpg";
                        _add_timestamp = UICameraTimestampMode.enabled;
                        _use_rtsp = false;
                    } break;
                    case UICameraModel.Siemens: {
                        _path_to_img = "cgi-bin/viewer/video.jpg";
                        _add_timestamp = UICameraTimestampMode.enabled;
                        _use_rtsp = false;
                    } break;
                    case UICameraModel.TCS: {
                        _path_to_img = "video.jpg";
                        _add_timestamp = UICameraTimestampMode.enabled;
                        _use_rtsp = false;
                    } break;
                    case UICameraModel.TCS_gateway: {
                        _path_to_img = "singleframe";
                        _add_timestamp = UICameraTimestampMode.disabled;
                        _extport = 12000;
                        _locport = 12000;
                        _use_rtsp = false;
                    } break;
                    case UICameraModel.Planet_JPG: {
                        _path_to_img = "GetImage.cgi";
                        _add_timestamp = UICameraTimestampMode.enabled;
                        _use_rtsp = false;
                    } break;
                    case UICameraModel.Planet_RTPS: {
                        _path_to_img = "v2";
                        _locport = 554;
                        _use_rtsp = true;
                    } break;
                    case UICameraModel.Ubiquiti_0: {
                        _path_to_img = "live/ch00_0";
                        _locport = 554;
                        _use_rtsp = true;
                    } break;
                    case UICameraModel.Ubiquiti_1: {
                        _path_to_img = "live/ch01_0";
                        _locport = 554;
                        _use_rtsp = true;
                    } break;
                    case UICameraModel.Ubiquiti_2: {
                        _path_to_img = "live/ch02_0";
                        _locport = 554;
                        _use_rtsp = true;
                    } break;
                    // Sets the local port to 80 explicitly, the same value as the reset before the
                    // switch.
                    case UICameraModel.Ubiquiti_JPG: {
                        _path_to_img = "snapshot.cgi?chan=0";
                        _add_timestamp = UICameraTimestampMode.enabled;
                        _locport = 80;
                        _use_rtsp = false;
                    } break;
                    case UICameraModel.Axis_H264: {
                        _path_to_img = "axis-media/media.amp?videocodec=h264";
                        _locport = 554;
                        _use_rtsp = true;
                    } break;
                    // This case uses the special timestamp mode with port 80 and no RTSP.
                    case UICameraModel.HikvisionDVR: {
                        _path_to_img = "Streaming/channels/101/picture";
                        _locport = 80;
                        _add_timestamp =  UICameraTimestampMode.special;
                        _use_rtsp = false;
                    } break;
                }
                (my_node as XmlElement).SetAttribute("path_to_img", _path_to_img);
                (my_node as XmlElement).SetAttribute("extaddress", _extaddress);
                (my_node as XmlElement).SetAttribute("extport", _extport.ToString());
                (my_node as XmlElement).SetAttribute("locport", _locport.ToString());
                (my_node as XmlElement).SetAttribute("urlext", "http://" + _extaddress + ":" + _extport.ToString() + "/" + _path_to_img);
                (my_node as XmlElement).SetAttribute("urlloc", "http://" + _locaddress + ":" + _locport.ToString() + "/" + _path_to_img);
                (my_node as XmlElement).SetAttribute("use_rtsp", _use_rtsp ? "1" : "0");
                (my_node as XmlElement).SetAttribute("add_timestamp", ((int)_add_timestamp).ToString());
                
                // update javascript
                proxy_call("TO_UI_setObjAttribute", new object[2] {
                                                                   "path_to_img",
                                                                   "http://" + _extaddress + ":" + _extport.ToString() + "/" + _path_to_img });
            }
        }
        
        // identify if the camera support the RTSP protocol
        [Browsable(true)]
        [TypeConverter(typeof(MyBoolConverter))]
        [PropertyOrder(29)]
        public bool use_rtsp {
            get { return _use_rtsp; }
            set { 
                // Stored as "1" or "0", which init reads back as true or false.
                _use_rtsp = value;
                (my_node as XmlElement).SetAttribute("use_rtsp", value  ? "1" : "0");
            }
        }
        
        // identify if the camera support the Audio Streaming
        [Browsable(true)]
        [TypeConverter(typeof(MyBoolConverter))]
        [PropertyOrder(40)]
        public bool audio_stream_on {
            get { return _audio_stream_on; }
            set { 
                // Saved under the "stream_audio_enabled" attribute, the name init reads, not under
                // the property's own name.
                _audio_stream_on = value;
                (my_node as XmlElement).SetAttribute("stream_audio_enabled", value  ? "1" : "0");
            }
        }

        [Browsable(true)]
        [PropertyOrder(30)]
        public string path_to_img{
            get { return _path_to_img; }
            set { 
                // Rebuilds "urlext" but not "urlloc", and pushes the external URL built from the
                // new path.
                _path_to_img = value;
                (my_node as XmlElement).SetAttribute("path_to_img", value);
                // update javascript
                proxy_call("TO_UI_setObjAttribute", new object[2] {
                                                                    "path_to_img", 
                                                                    "http://" + _extaddress + ":" + _extport.ToString() + "/" + _path_to_img});
                (my_node as XmlElement).SetAttribute("urlext", "http://" + _extaddress + ":" + _extport.ToString() + "/" + _path_to_img);
            }
        }

        [Browsable(true)]
        [PropertyOrder(31)]
        public string extaddress{
            get { return _extaddress; }
            set { 
                // Changing the external address rebuilds "urlext" and pushes the same URL to the
                // UI under "path_to_img".
                _extaddress = value;
                (my_node as XmlElement).SetAttribute("extaddress", value);
                (my_node as XmlElement).SetAttribute("urlext", "http://" + _extaddress + ":" + _extport.ToString() + "/" + _path_to_img);
                // update javascript
                proxy_call("TO_UI_setObjAttribute", new object[2] {
                                                                    "path_to_img", 
                                                                    "http://" + _extaddress + ":" + _extport.ToString() + "/" + _path_to_img});
            }
        }

        [Browsable(true)]
        [PropertyOrder(32)]
        public uint extport{
            get { return _extport; }
            set { 
                _extport = value;
                (my_node as XmlElement).SetAttribute("extport", value.ToString());
                (my_node as XmlElement).SetAttribute("urlext", "http://" + _extaddress + ":" + _extport.ToString() + "/" + _path_to_img);
                // update javascript
                proxy_call("TO_UI_setObjAttribute", new object[2] {
                                                                    "path_to_img", 
                                                                    "http://" + _extaddress + ":" + _extport.ToString() + "/" + _path_to_img});
            }
        }
        
        [Browsable(true)]
        [PropertyOrder(33)]
        [TypeConverter(typeof(MyBoolConverter))]
        public bool searchLocal {
            get { return _searchLocal; }
            set {
                // Saved as "1" or "0" only; no URL depends on it.
                _searchLocal = value;
                (my_node as XmlElement).SetAttribute("searchLocal", value ? "1" : "0");
            }
        }
        
        [Browsable(true)]
        [PropertyOrder(34)]
        public string locaddress{
            get { return _locaddress; }
            set { 
                // Pushes the local URL to the same "path_to_img" UI attribute that the external
                // setters use, so the UI shows whichever URL was set last.
                _locaddress = value;
                (my_node as XmlElement).SetAttribute("locaddress", value);
                (my_node as XmlElement).SetAttribute("urlloc", "http://" + _locaddress + ":" + _locport.ToString() + "/" + _path_to_img);
                // update javascript - just the local view at the moment
                proxy_call("TO_UI_setObjAttribute", new object[2] {
                                                                    "path_to_img", 
                                                                    "http://" + _locaddress + ":" + _locport.ToString() + "/" + _path_to_img});
            }
        }

        [Browsable(true)]
        [PropertyOrder(35)]
        public uint locport{
            get { return _locport; }
            set {
                // Rebuilds "urlloc" and pushes the local URL, just as the locaddress setter does.
                _locport = value;
                (my_node as XmlElement).SetAttribute("locport", value.ToString());
                (my_node as XmlElement).SetAttribute("urlloc", "http://" + _locaddress + ":" + _locport.ToString() + "/" + _path_to_img);
                // update javascript
                proxy_call("TO_UI_setObjAttribute", new object[2] {
                                                                    "path_to_img", 
                                                                    "http://" + _locaddress + ":" + _locport.ToString() + "/" + _path_to_img});
            }
        }
                
        [Browsable(true)]
        [PropertyOrder(36)]
        public string username {
            get { return _username; }
            set { 
                // Copied into the node as given, with no URL rebuild and no UI push.
                _username = value;
                (my_node as XmlElement).SetAttribute("username", value);
            }
        }

        [Browsable(true)]
        [PropertyOrder(37)]
        public string password{
            get { return _password; }
            set { 
                // Saved into the node as given, just like username.
                _password = value;
                (my_node as XmlElement).SetAttribute("password", value);
            }
        }
        
        [Browsable(true)]
        [TypeConverter(typeof(MyEnumExpandableConverter))]
        [PropertyOrder(38)]
        public UICameraNativeResolution native_res {
            get { return _native_res; }
            set {
                // Saved and pushed as the enum's integer value, the form init parses back.
                _native_res = value;
                (my_node as XmlElement).SetAttribute("native_res", ((int)value).ToString());
                // update javascript
                proxy_call("TO_UI_setObjAttribute", new object[2] {
                                                                    "native_res", 
                                                                    ((int)value).ToString() });
            }
        }
        
        [Browsable(true)]
        [TypeConverter(typeof(MyEnumExpandableConverter))]
        [PropertyOrder(39)]
        public UICameraTimestampMode addTimestamp {
            get { return _add_timestamp; }
            set { 
                // Always saved as an integer, so init reads it without the legacy "True"/"False"
                // conversion. Nothing is pushed to the UI.
                _add_timestamp = value;
                (my_node as XmlElement).SetAttribute("add_timestamp", ((int)_add_timestamp).ToString());
            }
        }
        

    }
    #endregion
}
