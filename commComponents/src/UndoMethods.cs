/*
 * Declares SIP ringtone and transport choices, kinds of template, and the IKNXObj contract. That
 * contract lets an object report whether it uses a given group, supply its tree-node text and
 * select itself.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using commComponents;
using commComponents.Calculator;
using commComponents.Calculator.Parser;
using System.Drawing.Printing;

namespace commComponents
{
    /// <summary>
    /// Marked Serializable with explicit values, like CommSipProtocolType. TemplateType is not
    /// marked Serializable.
    /// </summary>
    [Serializable]
    public enum SipRingtone
    {
        Ring = 0,
        Doorbell= 1,
        Intercom1 = 2,
        Intercom2 = 3
    }

    [Serializable]
    public enum CommSipProtocolType
    {
        TCP = 0,
        UDP = 1
    }

    public enum TemplateType
    {
        Function = 0,
        Lamp = 1,
        Roller = 2,
        Blinds = 3,
        Scene = 4,
        Font = 5,
    }

    public interface IKNXObj
    {
        bool HasKNXGroup(string knxGroup);
        string GetTreeNodeText();
        void SelectObject();        
    }
}
