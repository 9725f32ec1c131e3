using System;
using System.Collections.Generic;

namespace CallaZa
{
    /// <summary>
    /// A plain holder of protocol values with no initializers, so every field starts at zero.
    /// Fields whose comments mark [41:0] carry 42 bits, so values above 4,398,046,511,103 do not
    /// fit, even though UInt64 accepts them.
    /// </summary>
    public class ProtocolStruct
    {
        /// <summary>
        /// 协议中的clock频率UInt32
        /// </summary>
        public double ClockFreq;

        /// <summary>
        /// DacData[11:0]对应DA输出,DacData[6:4]对应衰减器控制
        /// </summary>
        public UInt16 DacData;

        public UInt16 DacData2;
      
        /// <summary>
        /// 保留
        /// </summary>
        public UInt16 Aux;

        /// <summary>
        /// 扫描时每个宽采信号不相干点数
        /// </summary>
        public byte SGain;

        /// <summary>
        /// 00 扫频模式
        /// 01 跳频模式
        /// 02 点频模式
        /// </summary>
        public UInt32 WorkingMode;

        /// <summary>
        /// 扫描/跳频起始频率 [41:0]
        /// </summary>
        public UInt64 StartFreq;

        /// <summary>
        /// 扫描/跳频步进频率 [41:0]
        /// </summary>
        public UInt64 StepFreq;

        /// <summary>
        /// [31:0] 扫频/跳频扫描点数
        /// </summary>
        public UInt32 SweepingPoints;

        /// <summary>
        /// 保留
        /// </summary>
        public float OneDecadesValue;

        /// <summary>
        /// 保留
        /// </summary>
        public float DecadesValue;

        /// <summary>
        /// scan/hopping pilot group
        /// </summary>
        public UInt32 HoppingGroupId;

        /// <summary>
        /// 脉冲群间隔
        /// </summary>
        public byte PulseNumber;

        /// <summary>
        /// 扫描/跳频点停留时间
        /// </summary>
        public double MainInterval;

        /// <summary>
        /// 点频点触发后信号持续时间
        /// </summary>
        public double SignalOnInterval;

        /// <summary>
        /// 脉冲信号关闭时间
        /// </summary>
        public double SignalOffInterval;

        /// <summary>
        /// 跳频宽采显示长度
        /// </summary>
        public UInt16 CsiWidth;

        /// <summary>
        /// None Use
        /// </summary>
        public UInt16 CsiHeight;

        public double SyncInterval;

        public UInt16 Group;

        /// <summary>
        /// Pll 5div
        /// </summary>
        public byte ClkPll5Div;

        //R5N=R5NUM/R5DENOM
        /// <summary>
        /// F_VCO = clkin*(N5.F/R5)
        /// </summary>
        public UInt32 ClkPll5Num;

        //R5N=R5NUM/R5DENOM
        /// <summary>
        /// F_VCO = clkin*(N5.F/R5)
        /// </summary>
        public UInt32 ClkPll5Denom;

        public byte ClkPll5PostDiv;

        public byte ClkVideoDiv;

        /// <summary>
        /// 预留
        /// </summary>
        public UInt16 ClockDiv;

        public double GpioToggleInterval;

        /// <summary>
        /// 衰减值下限值
        /// </summary>
        public double StartAttnValue;

        /// <summary>
        /// 衰减器步进值
        /// </summary>
        public double AttnStep;

        /// <summary>
        /// 衰减器调节点数
        /// </summary>
        public UInt32 AttnPoints;

        /// <summary>
        /// 用于控制信号发生完成再跳下一个频点
        /// 0: auto
        /// 1: one shot
        /// 2: external    
        /// </summary>
        public byte TriggerMothed;


        /// <summary>
        /// [1:0] 0 -147.7456MHz,1 -245.76MHz,2 -100MHz,3 -500MHz
        /// </summary>
        public byte ClockIndex;

        /// <summary>
        /// AD9516 寄存器，用于控制时钟输出（预留）
        /// </summary>
        public UInt16 Ad9106Reg22;

        /// <summary>
        /// AD9516 寄存器，用于控制时钟输出（预留）
        /// </summary>
        public UInt16 Ad9106Reg23;
        /// <summary>
        /// AD9516 寄存器，用于控制时钟输出（预留）
        /// </summary>
        public UInt16 Ad9106Reg24;
        /// <summary>
        /// AD9516 寄存器，用于控制时钟输出（预留）
        /// </summary>
        public UInt16 Ad9106Reg25;
        /// <summary>
        /// AD9516 寄存器，用于控制时钟输出（预留）
        /// </summary>
        public UInt16 Ad9106Reg26;
        /// <summary>
        /// AD9516 寄存器，用于控制时钟输出（预留）
        /// </summary>
        public UInt16 Ad9106Reg27;
        /// <summary>
        /// Each of these is a 16-bit value with no range check here.
        /// </summary>
        public UInt16 Ad9106Reg29;
        public UInt16 Ad9106Reg2E;
        public UInt16 Ad9106Reg2F;
        public UInt16 Ad9106Reg30;
        public UInt16 Ad9106Reg31;
        public UInt16 Ad9106Reg32;
        public UInt16 Ad9106Reg33;
        public UInt16 Ad9106Reg34;
        public UInt16 Ad9106Reg35;
        public UInt16 Ad9106Reg36;
        public UInt16 Ad9106Reg3E;
        public UInt16 Ad9106Reg3F;
    }

    #region Sa Analyzer相关结构体
    #region 零宽扫
    /// <summary>
    /// All fields start at zero or false. The defaults and limits given in the member comments are
    /// not applied or checked by this class.
    /// </summary>
    public class ZeroSpanStruct
    {
        /// <summary>
        /// 是否零宽扫描
        /// </summary>
        public bool IsZeroSpan;

        /// <summary>
        /// 0 幅度相位显示模式(normal),
        /// 1 幅度频率显示模式 (FM),
        /// 2 正交相位显示模式(Quad Phase)
        /// </summary>
        public byte ZeroSpanMode;

        /// <summary>
        /// 零宽扫是否启用按门限触发
        /// </summary>
        public bool IsTrigger;

        /// <summary>
        /// 0 高于门限时触发，
        /// 1 低于门限时触发
        /// </summary>
        public byte TriggerMode;

        /// <summary>
        /// 门限值
        /// </summary>
        public double TriggerThreshold;

        /// <summary>
        /// 对应于scope Trigger前后端中增加当前触发点之前的点数,
        /// 设置为10的话，表示当前的点显示在第10个位置,因此这个值不能大于transact point,
        /// 或者transact point是设置为(frontsample+250)*(数据包个数)  
        /// 默认值是64
        /// </summary>
        public int TriggerFront;

        /// <summary>
        /// 对应于scope Trigger前后端中增加当前触发点之后的点数,
        /// 设置为10的话，表示当前的点显示在第10个位置,因此这个值不能大于transact point,
        /// 或者transact point是设置为(frontsample+250)*(数据包个数) 
        /// 默认值是256
        /// </summary>
        public int TriggerLength;

        /// <summary>
        /// 零宽模式下触发模式选择：
        /// 0    一级触发
        /// 1    二级触发
        /// </summary>      
        public int TriggerTwoIndex;

        /// <summary>
        /// 是否启用插值滤波
        /// </summary>
        public bool UseDenoise;

        /// <summary>
        /// 插值滤波的滤波延时个数, 
        ///（这里对应SA模式中的Span下拉框索引）
        ///   5 对应250为50K左右
        ///   6 对应100为125K左右
        ///   7 对应50为250K左右
        ///   8 对应20为625K左右
        ///   9 对应10为1.25M左右
        /// </summary>        
        public int DelayOfDenoise;

        /// <summary>
        /// 幅度相位显示是蓝色I
        /// 红色Q
        /// </summary>
        public bool ShowQ;

        /// <summary>
        /// 零宽扫描后处理中，依据此相位值去解调信号
        /// </summary>
        public double PhaseA;

        /// <summary>
        /// 跳频信号中当做噪声去除的频偏值， 如果是跳频信号，频偏大于此值的信号将被认为是干扰信号， 默认值是1e6
        /// </summary>
        public double FreqAmp;

        /// <summary>
        /// 相位分组数
        /// </summary>
        public int PhaseGroup;
    }
    #endregion

    #region 扫频合一
    /// <summary>
    /// SpanThreshold is unsigned, so the formula in its comment must not go below zero: unchecked
    /// UInt64 arithmetic wraps to a huge value instead. A FrameNumber of zero divides by zero.
    /// Example with a 100 MHz span and FrameNumber 10: above 2M gives 10,000,000 - 4,000,000 =
    /// 6,000,000, and below 1M gives 7,500,000 - 4,000,000 = 3,500,000.
    /// </summary>
    public class SweepTwoToOneStruct
    {
        /// <summary>
        /// 是否启用扫频合一
        /// </summary>
        public bool UseSweepTwoToOne;

        /// <summary>
        /// 位置触发时, 前端显示点数(传输总数一定的前提下）
        /// </summary>
        public int StartPosition;

        /// <summary>
        /// 扫频合一模式下估计的计算点数
        /// </summary>
        public int Points;

        public double CompareValue;

        /// <summary>
        /// 扫频合一模式下一帧数据量
        /// </summary>
        public UInt16 FrameNumber;

        /// <summary>
        /// 扫频合一算法临界指标， 
        /// 采集速率在2M以上设置为：spanthreshold= ((EndFreq-StartFreq)/FrameNumber) - 4000000，   值越大，扫描速度越快
        /// 采集速率在1M以下，设置为：spanthreshold = ((EndFreq-StartFreq)/FrameNumber)*3/4 - 4000000，   值越大，扫描速度越快
        /// </summary>
        public UInt64 SpanThreshold;

        /// <summary>
        /// 小步进值
        /// </summary>
        public UInt64 SmallStep;

        /// <summary>
        /// 大步进值
        /// </summary>
        public UInt64 LargeStep;
    }
    #endregion

    #region 对数合一
    /// <summary>
    /// The list and dictionaries start empty rather than null. The dictionaries are keyed by int,
    /// so adding an existing key with Add throws, while the indexer replaces the value.
    /// </summary>
    public class LogSweepStruct
    {
        /// <summary>
        /// 是启用对数扫描
        /// </summary>
        public bool UseLogSweep;

        public int StartPosition;

        public int Points;

        /// <summary>
        /// 每一大步进需要的宽采帧数
        /// </summary>
        public UInt16 FrameNumber;
        /// <summary>
        /// 对数扫描模式下，每一幅帧采集信号的长度
        /// </summary>
        public UInt16 PointsOfEveryFrame;

        /// <summary>
        /// 对数扫末端小步进值
        /// </summary>
        public double EndStep;

        /// <summary>
        /// 表示大步进和小步进的步进率
        /// </summary>
        public double R;

        /// <summary>
        /// 小步进
        /// </summary>
        public UInt64 SmallStep;

        /// <summary>
        /// 大步进
        /// </summary>
        public UInt64 LargeStep;

        public double CompareValue;

        /// <summary>
        /// 对数步进点数	
        /// </summary>
        public List<UInt64> hopping = new List<UInt64>();

        /// <summary>
        /// 指定相干拼接的门限点数
        /// </summary>
        public int IntervalPoints;

        /// <summary>
        /// cos值集合
        /// </summary>
        public Dictionary<int, List<double>> cosValuesOfLowLowBand = new Dictionary<int, List<double>>();

        /// <summary>
        /// sin值集合
        /// </summary>
        public Dictionary<int, List<double>> sinValuesOfLowLowBand = new Dictionary<int, List<double>>();

        /// <summary>
        /// 对数扫描时初始采集频率门限
        /// </summary>
        public int OneMHzThreshold;

        /// <summary>
        /// 对数扫描模式下需要合并相关度的门限
        /// </summary>
        public int CombinPoints;

        /// <summary>
        /// 采样点集合
        /// </summary>
        public Dictionary<int, int> samplePoints = new Dictionary<int, int>();

        public Dictionary<int, List<double>> fftFirList = new Dictionary<int, List<double>>();

        public double SumValue;

        /// <summary>
        /// Count is a double, so if it is used as a divisor while zero, the result is NaN or
        /// infinity rather than an exception.
        /// </summary>
        public double Count;
    }
    #endregion

    #region 跳频宽采跳频模式参数
    /// <summary>
    /// Both lists start empty rather than null. The SA and SG parameter sets each create their own
    /// HoppingStruct, so hop lists are never shared between them.
    /// </summary>
    public class HoppingStruct
    {
        /// <summary>
        /// 是否启用跳频模式
        /// </summary>
        public bool UseHopping;

        /// <summary>
        /// 跳频步进频率
        /// </summary>
        public List<UInt64> hopping = new List<ulong>();

        /// <summary>
        /// 跳频模式下的FFTPoints
        /// </summary>
        public int StartPosition;

        /// <summary>
        /// 跳频模式下的点数，对应Transact point
        /// </summary>
        public int Points;

        /// <summary>
        /// 阈值比较
        /// </summary>
        public double CompareValue;

        /// <summary>
        /// 扫描模式下的跳频步进频率
        /// </summary>
        public List<UInt64> sweepHopping = new List<ulong>();

        /// <summary>
        /// 扫描模式下的频点
        /// </summary>
        public UInt64 span;
    }
    #endregion

    #region 时频模式参数
    /// <summary>
    /// divider is described as fftPoints/displayPoints. In int division that truncates (4096/1024 =
    /// 4, 4096/3000 = 1), and a displayPoints of zero throws DivideByZeroException. startPos and
    /// endPos are not checked against each other here.
    /// </summary>
    public class FreqTimeStruct
    {
        /// <summary>
        /// 是否启用时频分析
        /// </summary>
        public bool UseFreqTime;

        /// <summary>
        /// 时频显示时每一快fft长度
        /// </summary>
        public int displayPoints;

        /// <summary>
        /// spectrum = fftPoints/displayPoints
        /// </summary>
        public int divider;

        public double timeStep;

        /// <summary>
        /// FFT点数，对应SA界面的FFTPointIndex
        /// </summary>
        public int fftPointsIndex;

        /// <summary>
        /// 时频显示的时候数据从startpos开始算起
        /// </summary>
        public int startPos;

        /// <summary>
        /// 时频显示的时候数据从endPos结束
        /// </summary>
        public int endPos;

        /// <summary>
        /// 总时间
        /// 脉冲计算方法pulseWidth=频率时域总信号有效信号时间
        /// </summary>
        public double totalTime;

        /// <summary>
        /// 转算出来的总带宽
        /// </summary>
        public int realSpan;

        /// <summary>
        /// 设置界面上的fft点数
        /// </summary>
        public bool setFftNumber;

        /// <summary>
        /// STFT模式选择（0为以FFT点数为滑动单位，1为以像素为单位）
        /// </summary>
        public int STFTModeIndex;
        
        /// <summary>
        /// 相位值数量
        /// </summary>
        public int phasePoints;

        /// <summary>
        /// 相邻比值
        /// </summary>
        public double phaseCoff;

        /// <summary>
        /// I数据显示
        /// </summary>
        public bool showI;

        /// <summary>
        /// Q数据显示
        /// </summary>
        public bool showQ;

        /// <summary>
        /// IQ数据显示
        /// </summary>
        public bool showIQ;

        /// <summary>
        /// IQ分界线
        /// </summary>
        public bool showRaw;

        public int IQThreshold1;
        public int IQThreshold2;

    }
    #endregion

    #region IQ混频
    /// <summary>
    /// Unlike the other lists in this file, Mix1 and Mix2 start null and must be assigned before
    /// use. Length is a separate field, and nothing keeps it equal to either list's Count.
    /// </summary>
    public class IqMixStruct
    {
        /// <summary>
        /// 是否启用IQ混频
        /// </summary>
        public bool IsMix;

        /// <summary>
        /// 混频数组I
        /// </summary>
        public List<double> Mix1;

        /// <summary>
        /// 混频数组Q
        /// </summary>
        public List<double> Mix2;

        /// <summary>
        /// 混频数组长度
        /// </summary>
        public int Length;
    }
    #endregion

    #region Image FFT
    /// <summary>
    /// FftFirList starts empty, not null.
    /// </summary>
    public class FftFirStruct
    {
        /// <summary>
        /// Image FFT滤波
        /// </summary>
        public int FirIndex;

        /// <summary>
        /// Image滤波数组
        /// </summary>
        public List<double> FftFirList = new List<double>();
    }
    #endregion

    #region Fir
    /// <summary>
    /// FirList starts empty. firLength is separate from FirList.Count, and nothing here keeps the
    /// two equal.
    /// </summary>
    public class FirStruct
    {
        /// <summary>
        /// 是否启用FIR
        /// </summary>
        public bool FirEnable;

        /// <summary>
        /// FIR模式
        /// </summary>
        public int mode;

        /// <summary>
        /// 滤波截止频率
        /// </summary>
        public double fc;

        /// <summary>
        /// 滤波长度
        /// </summary>
        public int firLength;

        /// <summary>
        /// 滤波集合
        /// </summary>
        public List<double> FirList = new List<double>();
    }
    #endregion

    #region Scope
    /// <summary>
    /// VoltsDiv starts with five labels, so VoltsDivIndex is meaningful only from 0 to 4 while that
    /// list is unchanged. DacData is described as 0 to 4095, which is 12 bits. With the scaling
    /// formula on k, Data 2147, k 3.125, m 1 and posValue 0 give ((100 × 3.125) + 2047) × -1 =
    /// -2359.5. ScopeFir has 16 taps that mirror around the middle, which gives a linear-phase
    /// filter; editing one side without its mirror loses that. cal always has four slots.
    /// </summary>
    public class ScopeStruct
    {
        /// <summary>
        /// 是否启用scope模式
        /// </summary>
        public bool ScopeMode;

        /// <summary>
        /// scope模式下，数据的频带选择，可选为高频段和低频段
        /// </summary>
        public int ScopeBand;

        /// <summary>
        /// scope模式下，界面上显示的时间基准，
        /// 界面上之所以显示multi，是因为捕获的数据是显示的5倍。比如说1us,实际时间基准应该是5us
        /// 捕获时间基准，这个参数决定捕获的长度
        /// </summary>
        public double TimeBase;

        /// <summary>
        /// 敏感度，主要是对应 bit3 是否加前置功放，bit0-bit2,对应衰减器。
        /// 切换的时候会自动调整这两个参数已使输出信号变化
        /// </summary>
        public byte SGain;

        /// <summary>
        /// 界面上显示的垂直灵敏度，包括300mV, 100mV, 30mV, 10mV, 1mV 等
        /// 保存垂直灵敏度索引
        /// </summary>
        public int VoltsDivIndex;

        /// <summary>
        /// 垂直灵敏度集合
        /// </summary>
        public List<string> VoltsDiv = new List<string>() { "100mV", "50mV", "30mV", "20mV", "10mV" };

        /// <summary>
        /// 探头类型，包括 1*3，10*1，等
        /// </summary>
        public int ProbeIndex;

        /// <summary>
        /// 交直模式: 
        /// 0   直流
        /// 1   交流
        /// </summary>
        public int DcAcIndex;

        /// <summary>
        /// 直流时DA的数据值，0 - 4095 ,对应 DA2死机里面的幅度，应该是小于0.5V
        /// </summary>
        public UInt16 DacData;

        /// <summary>
        /// 控制波形在TeeChart上显示的位置
        /// </summary>
        public int posValue;

        /// <summary>
        /// 中间显示的值
        /// </summary>
        public double centerValue;

        /// <summary>
        /// 改变wfView.Chart.Series(0).YValues.Item(L) 的比例时使用 yCal = ((Data - 2047) * k + 2047) * m * -1 + posValue;
        /// </summary>
        public double k = 3.125;

        /// <summary>
        /// 改变比例时使用
        /// </summary>
        public double m;

        /// <summary>
        /// 页面上显示的内部的Scale,实际上用于调整 vScroll.Value 滑动条位置的大小
        /// </summary>
        public int Scale;

        /// <summary>
        /// 滤波系数的分频系数
        /// </summary>
        public int Group;

        /// <summary>
        /// 中频索引，即时频最终信号
        /// </summary>
        public int GroupIndex;

        /// <summary>
        /// scope模式下显示的I数据
        /// </summary>
        public List<double> Data = new List<double>();

        /// <summary>
        /// Volts accumulated one point per call in ScopeBand 2, at GroupIndex
        /// </summary>
        public List<double> VoltData = new List<double>();

        /// <summary>
        /// scope模式下得解调模式
        /// 0 FM,
        /// 1 ASK,
        /// 2 PSK,
        /// 3 FSK
        /// </summary>
        public int DemodMode;

        /// <summary>
        /// 是否启用移动平均滤波
        /// </summary>
        public bool MovingAvg;

        /// <summary>
        /// 移动平均滤波窗口尺寸
        /// </summary>
        public int MovingAvgCount;

        /// <summary>
        /// 移动均滤波算法选择
        /// </summary>
        public int MovingAvgIndex;

        /// <summary>
        /// 滤波组合
        /// </summary>
        public List<string> BWFilter = new List<string>();

        /// <summary>
        /// 频偏
        /// </summary>
        public double Deviation;

        /// <summary>
        /// 低频段时钟
        /// </summary>
        public int LowbandClockParaIndex;

        /// <summary>
        ///  低频段频偏范围
        /// </summary>
        public List<string> LowbandDeviationRange = new List<string>();

        /// <summary>
        ///  mhz/div
        /// </summary>
        public int Sample;
        /// <summary>
        /// Level/WaterFall系数
        /// </summary>
        public double zeroSpanCal;
        public int TempPoints;
        public bool UseTempPoint;

        /// <summary>
        /// Min and max pairs start at zero, and their order is not checked.
        /// </summary>
        public double TimeBaseMin;
        public double TimeBaseMax;

        public double MaxDisplay;
        public double MinDisplay;

        /// <summary>
        /// 是否启用触发
        /// </summary>
        public bool IsTrigger;

        /// <summary>
        /// 触发模式
        /// </summary>
        public byte TriggerMode;

        /// <summary>
        /// 位置触发时, 传输数据的前端点数(传输总数一定的前提下）
        /// </summary>
        public int TriggerStartPosition;

        /// <summary>
        /// /触发门限值
        /// </summary>
        public double TriggerThreshold;

        /// <summary>
        /// 是否启用插值滤波
        /// </summary>
        public bool UseDenoise;

        /// <summary>
        /// 控制采样点数的增加, 即在一定的时间内采集更多的点
        /// </summary>
        public int DelayOfDenoise;

        /// <summary>
        /// 是否启用scope滤波
        /// </summary>
        public bool IsFir;

        /// <summary>
        /// 滤波截止频率
        /// </summary>
        public double fc;

        /// <summary>
        /// 滤波截止频率对应的索引
        /// </summary>
        public int cuttingFreqIndex;

        /// <summary>
        /// 滤波器组合
        /// </summary>
        public List<double> ScopeFir = new List<double>() { -0.042441318, 0.048970752, -0.057874525, 0.07073553, -0.090945682,
0.127323954, -0.212206591, 0.636619772, 0.636619772, -0.212206591,0.127323954, -0.090945682, 0.07073553, -0.057874525, 0.048970752, -0.042441318 };

        /// <summary>
        /// 存储的适调参数
        /// </summary>
        public double[] cal = new double[4];

        /// <summary>
        /// 是否载入了适调文件
        /// </summary>
        public bool LoadCalParam;
    }
    #endregion

    #region Figure
    /// <summary>
    /// Nothing enforces StartPosition ≤ EndPosition; all values start at zero.
    /// </summary>
    public class FigureStruct
    {
        /// <summary>
        /// 幅度
        /// </summary>
        public int Amplitude;
        public int StartPosition;
        public int EndPosition;
        public int SeriesAmount;
        public int SeriesArraySize;
    }
    #endregion
    #endregion

    #region SA  Signal Generator相关结构体
    /// <summary>
    /// All frequencies are unsigned. If SpanFreq is computed as StopFreq - StartFreq, a stop below
    /// the start wraps to a huge value instead of going negative; for example, 100 MHz to 600 MHz
    /// gives 500,000,000. CenterFreq is stored separately and is not derived from the others here.
    /// </summary>
    public class SABaseParameterStruct
    {
        /// <summary>
        /// Sa Analyzer模式选择（扫描模式、跳频模式以及点频模式）
        /// </summary>
        public int mode;

        /// <summary>
        /// 当前界面上的中心频率
        /// </summary>
        public UInt64 CenterFreq;

        /// <summary>
        /// 起始频率
        /// </summary>
        public UInt64 StartFreq;

        /// <summary>
        /// 终止频率
        /// </summary>
        public UInt64 StopFreq;

        /// <summary>
        /// 低频段频率门限建议取值>500KHz
        /// </summary>
        public UInt64 LowLowBandFreqThreshold;

        /// <summary>
        /// 扫宽（扫描模式为终止频率和起始频率的差值，点频模式为0）
        /// </summary>
        public UInt64 SpanFreq;

        /// <summary>
        /// RBW时域滤波系数
        /// </summary>
        public double RbwValue;

        /// <summary>
        /// 0.3k->-0.24
        /// 1k->-0.1
        /// 3k->0.32
        /// 10k->0.62
        ///
        /// </summary>
        public double MinRbw;

        /// <summary>
        /// Nothing enforces MinRbw ≤ MaxRbw, or RbwCoffMin ≤ RbwCoffDefault ≤ RbwCoffMax; both
        /// start at zero.
        /// </summary>
        public double MaxRbw;

        /// <summary>
        /// RBW时域滤波系数
        /// </summary>
        public double RbwCoff;

        /// <summary>
        /// RBW默认值
        /// </summary>
        public double RbwCoffDefault;

        /// <summary>
        /// RBW时域滤波系数的最小值
        /// </summary>
        public double RbwCoffMin;

        /// <summary>
        /// RBW时域滤波系数的最大值
        /// </summary>
        public double RbwCoffMax;

        /// <summary>
        /// 读取界面滑动的数值，points和step同时计算，设置step
        /// </summary>
        public bool setRbw;

        /// <summary>
        /// RBW=1时候的系数，表示1k
        /// </summary>
        public double RbwP1k;

        /// <summary>
        /// 扫描模式时，任意two sweeps之间幅度差值，跳频模式时two sweeps之间的幅度差值， 用来计算梳妆谱的谱级，可设置0-10db
        /// </summary>
        public double LevelGapB;

        /// <summary>
        /// Amplitude调整，用于Fix中心频率、Offset、Attenuation模式下
        /// </summary>
        public double AmplOffset;

        /// <summary>
        /// 衰减值，舍弃
        /// </summary>
        public double Attn;

        /// <summary>
        /// 原定时扫频时间 舍弃
        /// </summary>
        public double SweepTime;

        /// <summary>
        /// 是否启用低低频段
        /// </summary>
        public bool LowLowBand;

        /// <summary>
        /// IQ数据是否需要经过正余弦波的计算
        /// </summary>
        public bool useSinCos;

        /// <summary>
        /// 若RBW=1，并且当预留选择框为Point Mode时启用dc方式
        /// </summary>
        public bool DCMode;

        /// <summary>
        /// 步进限制
        /// </summary>
        public UInt64 MaxSpan;

        /// <summary>
        /// 步进限制
        /// </summary>
        public UInt64 MinSpan;

        /// <summary>
        /// 脉冲触发
        /// </summary>
        public bool PulseTrigger;

        /// <summary>
        /// 触发输入选择
        /// </summary>
        public int TriggerSource;

        /// <summary>
        /// 扫宽参数索引（User Define，1000M,500M……
        /// </summary>
        public int SpanParamIndex;

        /// <summary>
        /// 是否绘制密度谱
        /// </summary>
        public bool isDensity;

        /// <summary>
        /// 是否启动瀑布图
        /// </summary>
        public bool isWaterfall;

        /// <summary>
        /// Signal Analyzer幅度单位选择(0:dBm,1:dBmV,2:dBuV,3:dBV,4:W,5:V,6:A,7:C)
        /// </summary>
        public int AmplitudeUnitIndex;

        /// <summary>
        /// 天线系数
        /// </summary>
        public double AntennaFactor;

        /// <summary>
        /// 额外添加值,即界面上的Desity Offset(dB)
        /// </summary>
        public double AdditionalValueForUnit;
    }
    /// <summary>
    /// SourceMeter频率模式选择（单频模式、扫描模式以及跳频模式）
    /// </summary>
    public class SGBaseParameterStruct
    {
        /// <summary>
        /// 频率模式--单频模式
        /// </summary>
        public bool SingleFreq;

        /// <summary>
        /// 频率模式--扫频模式
        /// </summary>
        public bool SweepingFreq;

        /// <summary>
        /// 频率模式--跳频模式
        /// </summary>
        public bool HoppingFreq;

        /// <summary>
        /// 低频段门限
        /// </summary>
        public UInt64 LowBandFreqThreshold;

        /// <summary>
        /// 输出类型--脉冲调制
        /// </summary>
        public bool WithPulse;

        /// <summary>
        /// 输出类型--调幅解调
        /// </summary>
        public bool AmplDemod;

        /// <summary>
        /// 输出类型--IQ数据输出
        /// </summary>
        public bool WithIQ;

        /// <summary>
        /// 输出类型--FM输出
        /// </summary>
        public bool FM;

        /// <summary>
        /// 输出类型--AM输出
        /// </summary>
        public bool AM;

        /// <summary>
        /// 输出类型--FSK输出
        /// </summary>
        public bool FSK;

        /// <summary>
        /// 输出类型--Chirp输出
        /// </summary>
        public bool Chirp;

        /// <summary>
        /// 频率扫描--起始频率
        /// </summary>
        public UInt64 StartFreq;

        /// <summary>
        /// 频率扫描--终止频率
        /// </summary>
        public UInt64 StopFreq;

        /// <summary>
        /// 频率扫描--频率步进
        /// </summary>
        public UInt64 StepFreq;

        /// <summary>
        /// 频率扫描--频率扫描的扫描点数
        /// </summary>
        public UInt32 FreqScanPoints;

        /// <summary>
        /// 频率扫描--频率步进方式--线性
        /// </summary>
        public bool SetFreqStep;

        /// <summary>
        /// 频率扫描--频率步进方式--对数
        /// </summary>
        public bool LogSweeping;

        /// <summary>
        /// 频率扫描--频率步进方式--线性
        /// </summary>
        public bool LinearSweeping;

        /// <summary>
        /// 脉冲输出模式
        /// </summary>
        public bool PulseGen;

        /// <summary>
        /// 幅度扫描--起始幅度
        /// </summary>
        public double StartLevel;

        /// <summary>
        /// 幅度扫描--终止幅度
        /// </summary>
        public double StopLevel;


        /// <summary>
        /// 幅度扫描--幅度步进
        /// </summary>
        public double StepLevel;

        /// <summary>
        /// 幅度扫描--幅度扫描的扫描点数
        /// </summary>
        public UInt32 AmplScanPoints;

        /// <summary>
        /// 幅度扫描--幅度步进方式--线性
        /// </summary>
        public bool SetAmplStep;

        /// <summary>
        /// 幅度单位选择
        /// </summary>
        public int UnitIndex;

        /// <summary>
        /// 脉冲周期
        /// </summary>
        public double PulsePeriod;

        /// <summary>
        /// 脉冲宽度
        /// </summary>
        public double PulseWidth;

        /// <summary>
        /// 脉冲延时
        /// </summary>
        public double PulseDelay;

        /// <summary>
        /// 脉冲群间隔
        /// </summary>
        public byte PulseNumber;

        /// <summary>
        /// 当前设置的最大跳频频率
        /// </summary>
        public UInt64 FreqMax;

        /// <summary>
        /// 当前设置的最小跳频频率
        /// </summary>
        public UInt64 FreqMin;

        /// <summary>
        /// Aux1索引
        /// </summary>
        public int Aux1Index;

        /// <summary>
        /// Aux2索引
        /// </summary>
        public int Aux2Index;


        /// <summary>
        /// 时钟索引
        /// </summary>
        public int clockIndex;

        /// <summary>
        /// 记录仪器设置的开启状态
        /// </summary>
        public bool PowerOn;

        /// <summary>
        /// 自动重载适调参数
        /// </summary>
        public bool AutoLoad;

        /// <summary>
        /// 自动加载适调文件
        /// </summary>
        public bool LoadCalFile;
    }
    #endregion

    #region SA 
    /// <summary>
    /// SA下的解调参数
    /// </summary>
    public class SADemodulationStruct
    {
        /// <summary>
        /// 是否强制触发波形的计算,AM下使用
        /// </summary>
        public bool trigger = false;

        /// <summary>
        /// 时钟比较准的频率，理论值的10.013倍
        /// </summary>
        public double ClockFreq;

        /// <summary>
        /// FFT计算点数
        /// </summary>
        public int FFTCaculationPoints;

        /// <summary>
        /// 移动平均
        /// </summary>
        public int MovingAvg = 1000;
        /// <summary>
        /// 减少点数
        /// </summary>
        public int Decrease = 35;

        /// <summary>
        /// No initializer, so CalSpan starts at zero.
        /// </summary>
        public double CalSpan;

        /// <summary>
        /// 当前视图
        /// </summary>
        public string CurrentChartName = "Spectrum";

        /// <summary>
        /// 采样率计算参考值
        /// </summary>
        public List<double> featureValue = new List<double>() { 45, 135, 225, 315 };

        /// <summary>
        /// 高速采集数据时的点数
        /// </summary>
        public List<Tuple<double, double>> featurePoints = new List<Tuple<double, double>>();
        /// <summary>
        /// ComparePhase starts at 45, the first entry of featureValue. The four feature values are
        /// spaced 90 apart (45, 135, 225, 315), one in each quarter of 360.
        /// </summary>
        public double ComparePhase = 45;
        /// <summary>
        /// K1 is K3 times the square root of two to four decimals: 200 × 1.414214 ≈ 282.8427.
        /// Changing one of them without the other breaks that ratio.
        /// </summary>
        public double K1 = 282.8427;
        public double K2 = 0.0;
        public double K3 = 200.0;
        public int offsetCount = 256;
        public int abandonCount = 8;
        public int displayPoint = 200;
        public double Clock;
        public int ClockDiv;
        public int CsiWidth;
        public int Symbol = 10;
        public int displayPointByDigtal = 100;//显示的点数界面值
        /// <summary>
        /// Both rates start at 1e6 but are separate fields, so setting one does not update the
        /// other.
        /// </summary>
        public double DataRate = 1e6;//QPSK、BPSK解调模式下数据率
        public double DataRateByFreq = 1e6;
        public int eyeCount;
        public int eyeModeIndex = 0;
        public int eyeNumber = 40;
        public int lineNumber;
        public int phaseTreeCount = 10;
        public int phaseTreeLeftMax = 1000;

        public int pf = 1;
        public double FirFreq;
        /// <summary>
        /// This FirStruct belongs to the demodulation block alone and is a different object from
        /// SADongleParameterInfo.Fir and RawFir.
        /// </summary>
        public FirStruct Fir = new FirStruct();
        public bool VectorLine = false;
        public bool AutoUpdate = false;
        public int ChartIndex;

        /// <summary>
        /// QPSK BPSK下解调结果的幅度差得EVM
        /// </summary>
        public List<double> evmOfModule = new List<double>();

        /// <summary>
        /// QPSK BPSK下解调结果的相位差得EVM
        /// </summary>
        public List<double> evmOfPhase = new List<double>();
        public double freqConstant;
        /// <summary>
        /// Unsigned, so a negative deviation cannot be stored; the default is 1,000,000.
        /// </summary>
        public UInt64 deviation = 1000000;
        public int symbolNumber = 50;
        public int Combin = 1;

        /// <summary>
        /// 多种解调模式  整合AM1~3与AMM到一个模式,且AMM平台不做改变，以下值为DLL默认值
        /// </summary>
        public int demodMode = 0;
        /// <summary>
        /// No initializer, so fm_mode starts at 0, like demodMode.
        /// </summary>
        public int fm_mode;
        /// <summary>
        /// Starts at 1, unlike most numeric fields here, which start at zero.
        /// </summary>
        public double iq_coff = 1;
    }

    /// <summary>
    /// SA下Dongle的参数
    /// </summary>
    public class SADongleParameterInfo
    {
        /// <summary>
        /// These nine blocks are all created by the constructor below.
        /// </summary>
        public SABaseParameterStruct SABaseParameter;
        public FigureStruct Figure;
        public ZeroSpanStruct ZeroSpan;
        public SweepTwoToOneStruct SweepTwoToOne;
        public LogSweepStruct LogSweep;
        public IqMixStruct IqMix;
        public FftFirStruct FftFir;

        /// <summary>
        /// 普通滤波
        /// </summary>
        public FirStruct Fir;

        /// <summary>
        /// AM、FM解调等参数
        /// </summary>
        public SADemodulationStruct SADemodulation;

        /// <summary>
        /// Rigol模式
        /// </summary>
        public ScopeStruct Scope;

        /// <summary>
        /// 存储V模式下的幅度、频率和相位
        /// </summary>
        public FirStruct RawFir;

        /// <summary>
        /// 跳频模式
        /// </summary>
        public HoppingStruct Hopping;

        /// <summary>
        /// 时频模式
        /// </summary>
        public FreqTimeStruct FreqTime;

        /// <summary>
        /// 掐头去尾点数
        /// </summary>
        public int DC;

        /// <summary>
        /// SA包长
        /// </summary>
        public int PackageLength;

        /// <summary>
        /// 信号频率解调时每帧1024个点中的FFT点数，从中间截取部分点计算
        /// </summary>
        public int FFTCaculationPoints;

        /// <summary>
        /// AM解调中恢复载频信号方式
        /// </summary>
        public int CombinePoint;
        public int AttachmentPoints;

        /// <summary>
        /// 是否启用双通道
        /// </summary>
        public bool DualChannel;

        /// <summary>
        /// 跳频模式第三种解调方式，gpu计算参数
        /// </summary>
        public int CicLoopCount;

        /// <summary>
        /// 跳频模式第三种解调方式，gpu计算参数
        /// </summary>
        public int CicDelayCount;

        public bool tempFlag;

        /// <summary>
        /// 密度谱修正系数
        /// </summary>
        public double densityCoff;

        /// <summary>
        /// Every sub-object is created here, so none is null right after construction. They remain
        /// public fields, though, and nothing stops a later assignment of null.
        /// </summary>
        public SADongleParameterInfo()
        {
            SABaseParameter = new SABaseParameterStruct();
            Figure = new FigureStruct();
            ZeroSpan = new ZeroSpanStruct();
            SweepTwoToOne = new SweepTwoToOneStruct();
            LogSweep = new LogSweepStruct();
            IqMix = new IqMixStruct();
            FftFir = new FftFirStruct();
            SADemodulation = new SADemodulationStruct();
            Scope = new ScopeStruct();
            Fir = new FirStruct();
            Hopping = new HoppingStruct();
            // RawFir is the only filter block created with FirEnable set; Fir here and the one
            // inside SADemodulation start disabled. The three are separate instances, so a change
            // to one never reaches the others.
            RawFir = new FirStruct() { FirEnable = true };
            FreqTime = new FreqTimeStruct();
        }
    }
    #endregion

    #region SG
    /// <summary>
    /// Both parts are created in the constructor. This Hopping is a separate instance from the one
    /// in SADongleParameterInfo.
    /// </summary>
    public class SGDongleParameterInfo
    {
        public SGBaseParameterStruct SGBaseParameter;
        public HoppingStruct Hopping;

        public SGDongleParameterInfo()
        {
            Hopping = new HoppingStruct();
            SGBaseParameter = new SGBaseParameterStruct();
        }
    }
    #endregion

    #region AWG
    /// <summary>
    /// Mode is an int, so values other than the documented 0 and 1 are not rejected here.
    /// </summary>
    public class AWGSingleChannelParameterStruct
    {
        /// <summary>
        /// 常数
        /// </summary>
        public double Constant;
        public double Offset;
        public double Gain;

        /// <summary>
        /// AWG的模式 0：Normal模式，1：高速模式
        /// </summary>
        public int Mode;
    }
    public class AWGDongleParameterInfo
    {
        /// <summary>
        /// Nothing here limits Channel to the four entries of AwgParameterArray.
        /// </summary>
        public int Channel;
        /// <summary>
        /// Fixed at four channels; the array length, not Channel, bounds the valid indices.
        /// </summary>
        public AWGSingleChannelParameterStruct[] AwgParameterArray = new AWGSingleChannelParameterStruct[4];

        /// <summary>
        /// 频率为20000000
        /// </summary>
        public UInt64 Freq = 20000000;
        /// <summary>
        /// Clock defaults to ten times Freq (200,000,000 against 20,000,000). Both are unsigned, so
        /// neither can hold a negative value.
        /// </summary>
        public UInt64 Clock = 200000000;

        public AWGDongleParameterInfo()
        {
            // Creating the array leaves all four slots null, and this loop is what gives each
            // channel an object. After the constructor has run, AwgParameterArray[i].Gain does not
            // throw for i from 0 to 3; any other index is out of range.
            for (int i = 0; i < AwgParameterArray.Length; i++)
            {
                AwgParameterArray[i] = new AWGSingleChannelParameterStruct();
                // These writes match the values a new object already has, so a starting value
                // other than zero for a channel would be set here.
                AwgParameterArray[i].Gain = 0;
                AwgParameterArray[i].Offset = 0;
                AwgParameterArray[i].Constant = 0;
                AwgParameterArray[i].Mode = 0;
            }
        }
    } 
    #endregion
    public class BELTANIXDongleInfo
    {
        public string SerialNumber;
        public string ComPort;
        /// <summary>
        /// The array has four slots, and each one is null until it is assigned.
        /// </summary>
        public string[] Desc = new string[4];
        public SADongleParameterInfo SADongleParameter;
        public SGDongleParameterInfo SGDongleParameter;
        public AWGDongleParameterInfo AWGDongleParameter;
        public ProtocolStruct Protocol;

        /// <summary>
        /// Each parameter set is independent, so the order of creation has no effect. SerialNumber
        /// and ComPort stay null until assigned.
        /// </summary>
        public BELTANIXDongleInfo()
        {
            SADongleParameter = new SADongleParameterInfo();
            SGDongleParameter = new SGDongleParameterInfo();
            AWGDongleParameter = new AWGDongleParameterInfo();
            this.Protocol = new ProtocolStruct();
        }
    }
}
