/*
 * Instrument fault codes with fixed numeric values, where None is zero and so the default.
 */
namespace Qualero.LineGene.Models
{
    public enum InstrumentFaltType
    {
        None = 0,

        // 加热器1故障。
        A_TempCtrl = 1,

        // B：盖板未关闭。
        B_CoverOpen = 2,

        // C：环境温度过高。
        C_EvirmentTemp = 3,

        // D：环境温度传感器错误。
        D_EvirmentTempSensor = 4,

        // 盖板加热器温度控制故障
        E_CoverTempCtrl = 5,

        // 散热器温度控制故障
        F_RadiatorTempCtrl = 6,

        // 没有扣紧
        G_ModuleNotLocked = 7,

        // CCD初始化失败. 
        CCD_InitErr = 8,
        /// <summary>
        /// CCD gives no response, as distinct from CCD_InitErr for failed initialization.
        /// </summary>
        CCD_Noresponse = 9
    }
}
