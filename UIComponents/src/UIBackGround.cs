using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using UIComponents.Resources;
using commComponents.CustomAttributes;
using commComponents;

namespace UIComponents
{
    [UIComponentPriority(5,0)]
    public class UIBackGround : UIflashObj
    {
        /// <summary>
        /// nome del file
        /// </summary>
       public string _file;
       public int _res_index;

        /// <summary>
        /// costruttore di default
        /// </summary>
        public UIBackGround() { }
 
        /// <summary>
        /// inizializza la struttura dati dell'oggetto
        /// </summary>
        /// <param name="XmlCfg">sorgente XML contenente le informazioni per l'oggetto</param>
        /// <param name="page">indice di pagina in cui viene inserito l'oggetto</param>
        public override void init(XmlNode XmlCfg, int page, int funct)
        {
            base.init(XmlCfg, page, funct);
           
            if (XmlCfg.Attributes["file"] != null)
                _file = XmlCfg.Attributes["file"].Value.ToString();
            else
                _file = "";

            if (XmlCfg.Attributes["res_index"] != null)
                _res_index = int.Parse(XmlCfg.Attributes["res_index"].Value);
            else
                _res_index = -1;
        }

        /// <summary>
        /// aggiorna il PropertyEditor associato alla selezione dell'oggetto
        /// </summary>
        public override void updatePropertyEditorWhenSelected()
        {
            base.updatePropertyEditorWhenSelected();
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this)["Scala"];
            BrowsableAttribute at = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            System.Reflection.FieldInfo fi = at.GetType().GetField(commComponents.Utilities.BrowsableField, (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic));
            fi.SetValue(at, true);
            propEditorRefresh();
        }
        /// <summary>
        /// metodo che segnala che l'oggetto richiama un'animazione e può gestire i codici pin
        /// </summary>
        /// <returns>ritorna se è un oggetto che esegue pinCode</returns>
        public override bool SupportPinCode()
        {
            return false;
        }
        /// <summary>
        /// metodo che restituisce la lista di tutti gli indici delle risorse usate dall'oggetto
        /// </summary>
        /// <returns>la collection rappresenta la lista degli indici delle risorse utilizzate all'invocazione</returns>        
        public override ArrayList getUsedResources()
        {
            if (_res_index != -1)
                return new ArrayList() { _res_index };
            return null;
        }

        /// <summary>
        /// Metodo che consente di aggiugnere elementi all'xmlnode seq: collega le variabili agli oggetti e inserisce i risultati in un XmlElement
        /// </summary>
        /// <returns>ritorna l'elemnto modificato</returns>
        public override bool AdditionalInitToXmlElem(ref XmlElement elem)
        {
            OpenFileDialog OpenF = new OpenFileDialog();
            OpenF.DefaultExt = "*.BMP;*.JPG;*.GIF;*.PNG";
            OpenF.Filter = strings.File_immagine + "(*.BMP;*.JPG;*.GIF;*.PNG)|*.BMP;*.JPG;*.GIF;*.PNG|" + strings.Tutti_i_file + " (*.*)|*.*";
            OpenF.Title = strings.File_immagine_caption;
            int _res_index_ = -1;
            if ((OpenF.ShowDialog() == System.Windows.Forms.DialogResult.OK) && (validateNewFile(OpenF.FileName, ref _res_index_)))
            {
                FileInfo fi = new FileInfo(OpenF.FileName);
                fi.IsReadOnly = false;
                elem.SetAttribute("file", "", OpenF.FileName);
                elem.SetAttribute("res_index", "",_res_index_.ToString());
                return true;
            }
            else
            {
                return false;
            }
        }


        #region proprietà
        /// <summary>
        /// restituisce o setta il file
        /// </summary>
        [Description("File immagine")]
        [Category("Aspetto")]
        [Browsable(true)]
        [Editor(typeof(MyImageFileEditor), typeof(UITypeEditor))]
        public string File
        {
            get { return _file; }
            set
            {
                int _res_index_ = -1;
                if (validateNewFile(value, ref _res_index_))
                {
                    _file = value;
                    _res_index = _res_index_;
                ((XmlElement)my_node).SetAttribute("file", value);
                ((XmlElement)my_node).SetAttribute("res_index", _res_index_.ToString());

                   proxy_call("TO_UI_setObjAttribute", "file",_res_index_.ToString());
                }
            }
        }



        #endregion
    }
}
