/*
 * Weather display component that keeps a city name in both a field and its XML configuration node.
 * init fills in "Milano" on both when the attribute is absent. The city setter updates the field
 * and the node, and pushes the new value to the UI through proxy_call. The component supports no
 * PIN code and generates no communication objects, though it reports success.
 */
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using commComponents;
using commComponents.CustomAttributes;
using commComponents.GlobalizedPropertyGrid;

namespace UIComponents

{
	/// <summary>
	/// Descrizione: Componente per la visualizzazione dei dati meteo
	/// </summary>
    [
    UIComponentPriority(5, 20)
    ]
    public class UIMeteo : UIflashObj
    {
        string _city;

        public override void init(XmlNode XmlCfg, int page, int funct)
		{
            base.init(XmlCfg, page, funct);
            if(XmlCfg.Attributes["city"] != null)
                _city = XmlCfg.Attributes["city"].Value.ToString();
            else
            {
                _city = "Milano";
                ((XmlElement)XmlCfg).SetAttribute("city", "Milano");
            }
        }

        public override bool SupportPinCode()
        {
            return false;
        }

        public override bool generateCommunicationObj(XmlNode oggetto, ArrayList comm_objects, Hashtable ets_coll)
        {
            // Adds nothing to comm_objects and still returns true.
            return true;
        } 
        
        [Browsable(true)]
        public string city
        {
            get
            {
                return _city;
            }
            set
            {
                _city = value;
                ((XmlElement)my_node).SetAttribute("city", value);
                // Pushes the change to the displayed object at once, in addition to storing it in
                // the node.
                proxy_call.Invoke("TO_UI_setObjAttribute", "city", value);
            }
        }

	}
}
