/*
 * Binds a UI block to a CDZ controller and one of its devices, configured through attributes on
 * the block's XML node. init reads use_background, cdz_controller_index and cdz_index, picks the
 * first controller from searchObjByType whose _index matches, then looks the device up by
 * cdz_index in that controller's devices. generateCommunicationObj looks the device up again and
 * writes the indexes of its comm objects onto the output node. The property setters keep the
 * fields and the XML attributes in step, and choosing a different controller clears the device
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using commComponents;
using commComponents.CustomAttributes;
using System.Xml;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using sysComponents;

namespace UIComponents
{
    /// <summary>
    /// Block for control CDZ Comfort
    /// </summary>
    [UIComponentPriority(0, 11)]
    public class UIComfortCDZ : UIflashObj
    {
        /// <summary>
        /// True only when the XML attribute is exactly "1" or "True"; any other value or a missing
        /// attribute gives false.
        /// </summary>
        private bool _use_background;

        private SysCDZController _m_cdz_controller;
        /// <summary>
        /// -1 when the attribute is absent, which then matches only a controller whose _index is
        /// -1.
        /// </summary>
        private int _cdz_ctrl_index;

        /// <summary>
        /// Initialize buttons
        /// </summary>
        /// <param name="XmlCfg"></param>
        /// <param name="page"></param>
        /// <param name="funct"></param>
        public override void init(XmlNode XmlCfg, int page, int funct)
        {
            base.init(XmlCfg, page, funct);

            // check existence of use_background attribute
            if (XmlCfg.Attributes["use_background"] != null)
            {
                _use_background = (XmlCfg.Attributes["use_background"].Value.ToString() == "1" || XmlCfg.Attributes["use_background"].Value.ToString() == "True");
            }
            else
            {
                _use_background = false;
            }

            if (XmlCfg.Attributes["cdz_controller_index"] != null)
            {
                // int.Parse throws FormatException if the attribute is not an integer, so init
                // fails on malformed configuration.
                _cdz_ctrl_index = int.Parse(XmlCfg.Attributes["cdz_controller_index"].Value);
            }
            else
            {
                _cdz_ctrl_index = -1;
            }

            List<object> sys_cdzs = searchObjByType(typeof(SysCDZController), true);

            // Every returned object is cast to SysCDZController, and the first match wins when
            // indexes repeat; with no match the field stays null on a fresh block.
            foreach (SysCDZController cdz in sys_cdzs)
            {
                if (((SysGenericObj)cdz)._index == _cdz_ctrl_index)
                {
                    _m_cdz_controller = cdz;
                    break;
                }
            }


            if (XmlCfg.Attributes["cdz_index"] != null)
            {
                _cdz_index = int.Parse(XmlCfg.Attributes["cdz_index"].Value);
            }
            else
            {
                _cdz_index = -1;
            }

            // inizializzo gli indici:
            if (_m_cdz_controller != null)
            {
                // TryGetValue sets _m_cdz to null when the controller has no device under
                // _cdz_index, including -1.
                _m_cdz_controller.devices.TryGetValue(_cdz_index, out _m_cdz);
            }


        }

        #region communication
        /// <summary>
        /// Key into the controller's devices; -1 means no device is chosen.
        /// </summary>
        private int _cdz_index;
        private SysCDZDevice _m_cdz;

        /// <summary>
        /// Called to generate cdz_devices group objects
        /// </summary>
        /// <param name="oggetto"></param>
        /// <param name="comm_objects"></param>
        /// <param name="ets_coll"></param>
        public override bool generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll)
        {
            XmlElement my_node = (XmlElement)oggetto;
            XmlDocument my_doc = oggetto.OwnerDocument;

            // solo in th caso in cui cdz_index sia diverso da -1 e il cdz_controller non sia nullo
            if (_cdz_index != -1 && _m_cdz_controller != null)
            {
                // aggiorna i valori dei comm obj
                _m_cdz_controller.devices.TryGetValue(_cdz_index, out _m_cdz);

                // The lookup just above runs again here, so the output reflects the controller's
                // current devices rather than those present at init.
                if (_m_cdz != null)
                {
                    if (_m_cdz._mode_comm_obj != null)
                    {
                        // Each comm object present is written as its _index in decimal; an absent
                        // one leaves any existing attribute of that name unchanged.
                        my_node.SetAttribute("mode_comm_obj", _m_cdz._mode_comm_obj._index.ToString());
                    }

                    if (_m_cdz._mode_fb_comm_obj != null)
                    {
                        my_node.SetAttribute("mode_fb_comm_obj", _m_cdz._mode_fb_comm_obj._index.ToString());
                    }

                    if (_m_cdz._on_off_comm_obj != null)
                    {
                        my_node.SetAttribute("on_off_comm_obj", _m_cdz._on_off_comm_obj._index.ToString());
                    }

                    if (_m_cdz._temp_set_comm_obj != null)
                    {
                        my_node.SetAttribute("temp_set_comm_obj", _m_cdz._temp_set_comm_obj._index.ToString());
                    }


                    if (_m_cdz._fan_comm_obj != null)
                    {
                        my_node.SetAttribute("fan_comm_obj", _m_cdz._fan_comm_obj._index.ToString());
                    }

                }
            }


            // Returns true on every path, even when nothing was written.
            return true;
        }
        #endregion



        #region propEditor related
        /// <summary>
        /// Changes propEditor settings when this block is selected.
        /// </summary>
        public override void updatePropertyEditorWhenSelected()
        {
            base.updatePropertyEditorWhenSelected();

            // The "Scala" property must exist or pr_desc is null. The code sets the attribute's
            // non-public field, named by Utilities.BrowsableField, to true through reflection, so
            // Scala is shown when this block is selected.
            PropertyDescriptor pr_desc = TypeDescriptor.GetProperties(this)["Scala"];
            BrowsableAttribute pr_brows = (BrowsableAttribute)pr_desc.Attributes[typeof(BrowsableAttribute)];
            FieldInfo pr_ro_brows = pr_brows.GetType().GetField(commComponents.Utilities.BrowsableField, BindingFlags.NonPublic | BindingFlags.Instance);
            pr_ro_brows.SetValue(pr_brows, true);

            // Refreshes the grid so the changed visibility takes effect.
            UpdatePropertyGridVisibleItems();
        }

        private void UpdatePropertyGridVisibleItems()
        {
            propEditorRefresh();
        }
        #endregion







        #region "PROPERTIES"

        // ************************** use background ***************************

        [commComponents.GlobalizedPropertyGrid.PropertyOrderAttribute(25)]
        [TypeConverter(typeof(MyBoolConverter))]
        [Browsable(true)]
        public bool use_background
        {
            get { return _use_background; }
            set
            {
                // bool.ToString yields "True" or "False", and init reads "True" back as true.
                _use_background = value;

                // aggiorna attributo in xml
                ((XmlElement)my_node).SetAttribute("use_background", value.ToString());

                // Sends the new value to the UI side under the key "use_backg".
                proxy_call("TO_UI_setObjAttribute", new object[]{"use_backg", value.ToString()});
            }
        }


        // ************************** cdz ctrl ***************************

        [commComponents.GlobalizedPropertyGrid.PropertyOrderAttribute(86)]
        [TypeConverter(typeof(UICdzDeviceControllerConverter))]
        [Browsable(true)]
        public SysCDZController cdzController
        {
            get { return _m_cdz_controller; }
            set
            {
                // A device belongs to the controller it came from, so a change of controller
                // clears it through the cdzDevice setter, which also writes cdz_index -1.
                if (value != _m_cdz_controller)
                {
                    cdzDevice = null;
                }
                // A null controller removes cdz_controller_index, so the next init reads -1;
                // otherwise its index property is stored.
                _m_cdz_controller = value;

                // aggiorna attributo in xml
                if (value == null)
                {
                    ((XmlElement)my_node).RemoveAttribute("cdz_controller_index");
                }
                else
                {
                    ((XmlElement)my_node).SetAttribute("cdz_controller_index", ((SysGenericObj)_m_cdz_controller).index.ToString());
                }
            }
        }


        // ************************** cdz device ***************************

        [commComponents.GlobalizedPropertyGrid.PropertyOrderAttribute(87)]
        [TypeConverter(typeof(UICdzDeviceConverter))]
        [Browsable(true)]
        public SysCDZDevice cdzDevice
        {
            get { return _m_cdz; }
            set
            {
                _m_cdz = value;

                // aggiorna attributo in xml
                if (_m_cdz == null)
                {
                    _cdz_index = -1;
                }
                else
                {
                    // Unlike the controller attribute, cdz_index is always written, with -1
                    // standing for no device.
                    _cdz_index = _m_cdz.index;
                }

                ((XmlElement)my_node).SetAttribute("cdz_index", _cdz_index.ToString());
            }
        }
        #endregion
    }
}
