/*
 * Declares the sets of choices that the UI component types pick from, one region per component,
 * covering bus data formats, graphic styles, camera models, chart settings and visual states.
 * Members without an explicit value are numbered from 0 in declaration order, so inserting or
 * reordering them shifts the numbers of every member after them.
 */
using System.Windows.Forms;

namespace UIComponents
{
    #region UIAnalogValue types

    public enum UIAnalogValEIBType { onebyte, twobyte, fourbyte, fourbyteintunsigned, fourbyteintsigned, twobyteintunsigned, twobyteintsigned, onebytesigned, metervalue, longint };
    public enum UIAnalogValGraphicType { straight, angled, value };
    public enum UIAnalogSource { KNX, MODBUS }

    #endregion

    #region UICamera types

    /// <summary>
    /// Twenty-one models with implicit values 0 to 20; _2NCamera carries a leading underscore
    /// because a C# identifier cannot begin with a digit.
    /// </summary>
    public enum UICameraModel { 
        Mobotix, 
        Axis_JPG, 
        DLink, 
        Generic, 
        _2NCamera, 
        Sanyo, 
        TCS, 
        Aviosys, 
        Benke, 
        Siemens, 
        SanyoVDC, 
        TCS_gateway,  
        Ubiquiti_0, 
        Ubiquiti_1, 
        Ubiquiti_2, 
        Ubiquiti_JPG,
        Planet_JPG,
        Planet_RTPS,
        Axis_H264,
        HikvisionDVR,
        DLink2
    }

    public enum UICameraNativeResolution { r320x240, r640x480, rFull }

    public enum UICameraTimestampMode { disabled, enabled, special }

    #endregion

    #region UIChart types

    public enum UIChartAxisType { x, y };
    /// <summary>
    /// Values are spaced ten apart, so casting an int between them, such as (UIChartInterval)5,
    /// gives a value that equals no named member.
    /// </summary>
    public enum UIChartInterval { day = 0, week = 10, month = 20, year = 30, }
    public enum UIChartSerieType { line, column, point };

    #endregion

    #region UIChrono types

    public enum UIChronoType { ChronoSwitch, Calendar };

    #endregion

    #region UIComfortFan types

    public enum UIComfortFanDataType { bit, UInt_1byte };
    
    #endregion

    #region UIGenericButton types

    /// <summary>
    /// Symbols is 0 and so is the default value, while Text is set to 2, leaving 1 without a name.
    /// </summary>
    public enum UIGenericButtonExtraTextType { Symbols, Text = 2 };

    #endregion

    #region UIGenericFeedback types

    /// <summary>
    /// Fourteen formats with implicit values 0 to 13; the leading underscores let names such as
    /// _2byte and _14byte start with a digit.
    /// </summary>
    public enum UIGenericFeedbackDataType {
        _bit, _byte, _byteSign, _2byte, _2byteSign, _4byte, _4byteSign, _2byte_float, _4byte_float, _14byte, _date, _time, _metervalue, _longint,
    }

    public enum UIGenericFeedbackGrType { Graphic, Text }

    public enum UIGenericFeedbackStateCriteria { ifEqual, ifContains }

    #endregion

    #region UIGenericOnOff types

    /// <summary>
    /// Numbering starts at 1, so default(UIGenericOnOffVisState), which is 0, matches neither off
    /// nor on.
    /// </summary>
    public enum UIGenericOnOffVisState { off = 1, on = 2 }
    public enum UIGenericOnOffAccType { on_off_NA, on_off_NC, onP, offP, onP_offR, offP_onR }

    #endregion

    #region UILampada types

    public enum UILampadaBusType { KNX, Modbus, Lutron }
    public enum UILampadaGraphicType { inc, risp, neon, led_red, led_green, led_blue, led_orange, socket, key, custom }
    public enum UILampadaVisualState { st_on, st_off, st_dimm }
    public enum UILampadaAccType { on_off_NA, on_off_NC, onP, offP, onP_offR, offP_onR, dimm, sendSpecificValueP, sendSpecificValueR, sendSpecificValueP_R }

    #endregion

    #region UIRoller types

    public enum UIRollerVisualState { st_close, st_open, st_mean }
    
    #endregion

    #region UIScene types

    public enum UISceneName { hide_name, fixed_name, dynamic_name }

    #endregion
    #region UIScritta types

    public enum UIScrittaAlignment { Left, Center, Right }

    #endregion

    #region UIWeatherForecast types

    /// <summary>
    /// Days step by four, d1 being 4 and d3 being 12, so an in-between value such as 5 matches no
    /// member.
    /// </summary>
    public enum UIWeatherForecastDay { d0 = 0, d1 = 4, d2 = 8, d3 = 12 }

    #endregion    
}
