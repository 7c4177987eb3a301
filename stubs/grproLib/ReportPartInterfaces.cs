/*
 * Declares COM interop interfaces for a report library's objects: the detail grid, fields, font,
 * groups and their headers and footers, memo and picture boxes, page and report sections,
 * parameters and the recordset. The detail grid reaches its columns, groups and recordset through
 * its properties, the recordset reaches its field collection, and each group reaches its header
 * and footer. Most members carry a dispatch ID and marshal strings as BSTR and objects as
 * interfaces or variants, so calls go through to a COM object at run time.
 */
namespace grproLib
{
    using System.Collections;
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// GRDetailGrid控件的接口
    /// </summary>
    [ComImport]
    [GuidAttribute("CB11F828-A97B-4BC3-9B7A-9D2DDEB1C229")]
    public interface IGRDetailGrid : IGRObject
    {
        /// <summary>
        /// 字体对象
        /// </summary>
        IGRFont Font
        {
            [DispIdAttribute(2)]
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// 边框线粗细
        /// </summary>
        float BorderWidth
        {
            [DispIdAttribute(5)]
            get;
            [DispIdAttribute(5)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 每页显示的行数不足时是否补足足空数据
        /// </summary>
        bool AppendBlankRow
        {
            [DispIdAttribute(20)]
            get;
            [DispIdAttribute(20)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 仅当设置AppendBlankRow=True时有效，指示最后一行上的补空数据是否仍旧具有底部边框
        /// </summary>
        bool AppendBlankRowAtLast
        {
            [DispIdAttribute(21)]
            get;
            [DispIdAttribute(21)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 获取列内容对象，用于设置列的风格（不是标题）
        /// </summary>
        IGRColumnContent ColumnContent
        {
            [DispIdAttribute(40)]
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// 获取列的标题对象，用于设置字段标题风格
        /// </summary>
        IGRColumnTitle ColumnTitle
        {
            [DispIdAttribute(41)]
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// 用于访问网格控件的列
        /// </summary>
        IGRColumns Columns
        {
            [DispIdAttribute(42)]
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// 用于访问网格控件关联的组
        /// </summary>
        IGRGroups Groups
        {
            [DispIdAttribute(43)]
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// 用于绑定网格的数据
        /// </summary>
        IGRRecordset Recordset
        {
            [DispIdAttribute(44)]
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// 用于添加网格列，提供最基本的添加网络列表方法
        /// </summary>
        /// <param name="Name">列名称，可以为任意，建议使用字母</param>
        /// <param name="Title">列标题，出现在表的第一行，不同名称的列可以具有相同的标题</param>
        /// <param name="DataField">关联的表格字段，填入表格中的值</param>
        /// <param name="Width">列宽</param>
        /// <returns>返回 IGRColumn 对象 </returns>
        [DispIdAttribute(50)]
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IGRColumn AddColumn([In()] [MarshalAsAttribute(UnmanagedType.BStr)] string Name, [In()] [MarshalAsAttribute(UnmanagedType.BStr)] string Title, [MarshalAsAttribute(UnmanagedType.BStr)] string DataField, [In()] double Width);
        
        /// <summary>
        /// 用于添加组标题，提供组标题能力，必须在调用AddColumn方法前调用本方法
        /// </summary>
        [DispIdAttribute(53)]
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IGRColumnTitleCell AddGroupTitle([In()] [MarshalAsAttribute(UnmanagedType.BStr)] string Name, [In()] [MarshalAsAttribute(UnmanagedType.BStr)] string Title);
    }
    
    /// <summary>
    /// 一个对象，用于设置导出选项
    /// </summary>
    [ComImport]
    [GuidAttribute("60EB191F-5E63-41E7-807F-C66EC7A8EF26")]
    public interface IGRExportOption
    {
        /// <summary>
        /// 导出的文件类型，如 Excel, RTF, Word, CSV, HTML，XML，Text等。
        /// </summary>
        GRExportType ExportType
        {
            [DispIdAttribute(2)]
            get;
        }
    }

    /// <summary>
    /// 记录集中的字段对象，用 DataSource 类型的属性（如 DataField）时引用
    /// </summary>
    [ComImport]
    [GuidAttribute("04CEA260-DD00-4954-A81F-F0A201343CB9")]
    public interface IGRField : IGRObject
    {
        /// <summary>
        /// 字段名称
        /// </summary>
        string Name
        {
            [DispIdAttribute(1)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [DispIdAttribute(1)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// 字段取值
        /// </summary>
        object Value
        {
            [DispIdAttribute(5)]
            [return: MarshalAsAttribute(UnmanagedType.Struct)]
            get;
            [DispIdAttribute(5)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// 字段的输出的格式，如日期型字段，格式型可以是"yyyy-MM-dd"等
        /// </summary>
        string Format
        {
            [DispIdAttribute(6)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [DispIdAttribute(6)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// 将字段转成浮点数后的值
        /// </summary>
        double AsFloat
        {
            [DispIdAttribute(10)]
            get;
            [DispIdAttribute(10)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 将字段 转成的文本后的值
        /// </summary>
        string AsString
        {
            [DispIdAttribute(12)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [DispIdAttribute(12)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// 绑定数据库表中的字段，附加计算字段时不需要绑定数据库字段名，默认可以是字段名，否则需要指定
        /// </summary>
        string DBFieldName
        {
            [DispIdAttribute(17)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [DispIdAttribute(17)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
    }
    
    /// <summary>
    /// 记录集的字段集.每个字段由 GRField 表示.
    /// </summary>
    [ComImport]
    [GuidAttribute("F00CE27D-D1E3-4EF6-9877-BF3233EBF551")]
    public interface IGRFields : System.Collections.IEnumerable
    {
        /// <summary>
        /// 按顺序序号或按名称检索集合中的单个对象.序号方式为 1 基. 名称方式大小写敏感,所有名称都转成小写.
        /// </summary>
        IGRField this[[In()] [MarshalAsAttribute(UnmanagedType.Struct)] object Index]
        {
            [DispIdAttribute(0)]
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// 返回用于枚举集合的枚举器对象
        /// </summary>
        [DispIdAttribute(-4)]
        [return: MarshalAsAttribute(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantM" +
            "arshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03" +
            "f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// 返回集合中某个对象的索引(1 基).如果对象不存在,则小于 0.名称大小写敏感,所有名称都转成小写.
        /// </summary>
        [DispIdAttribute(4)]
        int IndexByName([In()] [MarshalAsAttribute(UnmanagedType.BStr)] string Name);

        /// <summary>
        /// 集合中字段的个数
        /// </summary>
        int Count { get; }
    }
    
    /// <summary>
    /// 字体对象
    /// </summary>
    [ComImport]
    [GuidAttribute("D4708B2F-DC00-4EF6-9559-A5DD9E86047C")]
    public interface IGRFont
    {
        /// <summary>
        /// 字体名称
        /// </summary>
        string Name
        {
            [DispIdAttribute(3)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [DispIdAttribute(3)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// 字体大小
        /// </summary>
        float Point
        {
            [DispIdAttribute(4)]
            get;
            [DispIdAttribute(4)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 是否粗
        /// </summary>
        bool Bold
        {
            [DispIdAttribute(7)]
            get;
            [DispIdAttribute(7)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 带下划线
        /// </summary>
        bool Underline
        {
            [DispIdAttribute(9)]
            get;
            [DispIdAttribute(9)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 删去线
        /// </summary>
        bool Strikethrough
        {
            [DispIdAttribute(10)]
            get;
            [DispIdAttribute(10)]
            [param: In()]
            set;
        }
    }
    
    /// <summary>
    /// 代表一个网格组对象
    /// 代表一个分组对象
    /// </summary>
    [ComImport]
    [GuidAttribute("F803AE1D-B578-490A-A1FE-38976AD2B625")]
    public interface IGRGroup : IGRObject
    {
        /// <summary>
        /// 用“;”分组的字段列表，该组的一组值一样的记录被认为属于同一个组 
        /// </summary>
        string ByFields
        {
            [DispIdAttribute(1)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [DispIdAttribute(1)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// 设置或获取组名字
        /// </summary>
        string Name
        {
            [DispIdAttribute(2)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [DispIdAttribute(2)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// 获取组的页眉对象，可以用于设置页眉的风格，如高度，背景色，填入页眉内容等
        /// </summary>
        IGRGroupHeader Header
        {
            [DispIdAttribute(3)]
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// 获取组的页脚对象，可以用于设置页脚的样式
        /// </summary>
        IGRGroupFooter Footer
        {
            [DispIdAttribute(4)]
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
    }
    
    /// <summary>
    /// 代表一个网格组的页脚对象
    /// </summary>
    [ComImport]
    [GuidAttribute("B753063D-AEBA-4E5E-B53A-F89B68F1F622")]
    public interface IGRGroupFooter : IGRGroupSection, IGRSection, IGRObject
    {
        /// <summary>
        /// 控件对象集合，用于获取和设置页脚上的控件对象。
        /// </summary>
        IGRControls Controls
        {
            [DispIdAttribute(3)]
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// 获取或设置页脚高度
        /// </summary>
        double Height
        {
            [DispIdAttribute(4)]
            get;
            [DispIdAttribute(4)]
            [param: In()]
            set;
        }
    }
    
    /// <summary>
    /// 代表一个网格组的页眉对象
    /// </summary>
    [ComImport]
    [GuidAttribute("5C2FC87F-12F8-4A09-8A4A-792671C03C74")]
    public interface IGRGroupHeader : IGRGroupSection, IGRSection, IGRObject
    {
        /// <summary>
        /// 控件对象集合，用于获取和设置页眉上的控件对象。
        /// </summary>
        IGRControls Controls
        {
            [DispIdAttribute(3)]
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// 获取或设置页眉高度
        /// </summary>
        double Height
        {
            [DispIdAttribute(4)]
            get;
            [DispIdAttribute(4)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 分组标题是否占用列的空间
        /// </summary>
        bool OccupyColumn
        {
            [DispIdAttribute(201)]
            get;
            [DispIdAttribute(201)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 当OccupyColumn属性为True时，指示占用的列序号，序号从表格（GRDetailGrid）开始，序号为1。例：2-6，即代表第2到第6列。 比如表格有3列:门窗名称，洞口尺寸，洞口面积，　当 OccupyColumn为真时，OccupiedColumns为1-2时表示组标题占用了“门窗名称”和“洞口尺寸”列，则下一行“洞口面积”列在此组标题中将不出现；OccupiedColumns为2-3时表示组标题占用“洞口尺寸”和“洞口面积”列，此时“门窗名称”列在组标题中将不出现。
        /// </summary>
        string OccupiedColumns
        {
            [DispIdAttribute(202)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [DispIdAttribute(202)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// 当组标题是自定义的（非列标题）时，组标题在组标题区域中的垂直对齐方式。
        /// </summary>
        GROCGroupHeaderVAlign VAlign
        {
            [DispIdAttribute(203)]
            get;
            [DispIdAttribute(203)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 分组标题区域的高度是否与列标题一样。
        /// </summary>
        bool SameAsColumn
        {
            [DispIdAttribute(204)]
            get;
            [DispIdAttribute(204)]
            [param: In()]
            set;
        }
    }
    
    /// <summary>
    /// 代表一个网格组对象的集合
    /// </summary>
    [ComImport]
    [GuidAttribute("488B2328-67C0-42D1-A133-303FF60D8AE2")]
    [DefaultMemberAttribute("Item")]
    public interface IGRGroups : System.Collections.IEnumerable
    {
        /// <summary>
        /// 添加一个组
        /// </summary>
        [DispIdAttribute(2)]
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IGRGroup Add();
    }

    /// <summary>
    /// GRMemoBox: IGRTextBox 
    /// </summary>
    [ComImport]
    [GuidAttribute("39A2C13A-D695-44BD-8339-A94FA64CB62B")]
    public interface IGRMemoBox : IGRTextBox, IGRControl, IGRObject
    {
        /// <summary>
        /// 控件的名称
        /// </summary>
        new string Name
        {
            [DispIdAttribute(1)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [DispIdAttribute(1)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// 获取字体对象
        /// </summary>
        new IGRFont Font
        {
            [DispIdAttribute(4)]
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        ///控件的顶边的 Y 坐标.
        /// </summary>
        new double Top
        {
            [DispIdAttribute(9)]
            get;
            [DispIdAttribute(9)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 获取或设置控件的高度
        /// </summary>
        new double Height
        {
            [DispIdAttribute(11)]
            get;
            [DispIdAttribute(11)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 获取或设置控件的停靠状态
        /// </summary>
        new GRDockStyle Dock
        {
            [DispIdAttribute(13)]
            get;
            [DispIdAttribute(13)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 获取或设置块中的线条
        /// </summary>
        new GRBorderStyles BorderStyles
        {
            [DispIdAttribute(17)]
            get;
            [DispIdAttribute(17)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 该属性指示该控件应该位于哪一列之下。
        /// </summary>
        new string AlignColumn
        {
            [DispIdAttribute(21)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [DispIdAttribute(21)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        ///此属性指示该控件应该位于哪一列之下，细节同AlignColumn属性类似，但该属性支持更复杂的对齐方式。比如可以是：\"A:Point|B:Baseline|C:Ratio:0.1\" 即是以列A的中点对齐，列B的基线位置对齐，Y轴偏移列C宽度的0.1倍。
        /// </summary>
        new string AlignColumnEx
        {
            [DispIdAttribute(22)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [DispIdAttribute(22)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// 是否允许自动换行
        /// </summary>
        bool WordWrap
        {
            [DispIdAttribute(100)]
            get;
            [DispIdAttribute(100)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 空间增长
        /// </summary>
        bool CanGrow
        {
            [DispIdAttribute(103)]
            get;
            [DispIdAttribute(103)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 空间缩小
        /// </summary>
        bool CanShrink
        {
            [DispIdAttribute(104)]
            get;
            [DispIdAttribute(104)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 缩小字体以适应控件
        /// </summary>
        bool ShrinkFontToFit
        {
            [DispIdAttribute(105)]
            get;
            [DispIdAttribute(105)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 获取或设置文本的对齐方式。
        /// </summary>
        GRTextAlign TextAlign
        {
            [DispIdAttribute(106)]
            get;
            [DispIdAttribute(106)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 获取或设置文本
        /// </summary>
        new string Text
        {
            [DispIdAttribute(200)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [DispIdAttribute(200)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// 指定文本两个字母之间的间隔。 
        /// </summary>
        short CharacterSpacing
        {
            [DispIdAttribute(203)]
            get;
            [DispIdAttribute(203)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 文本行与行之间的间隔。
        /// </summary>
        short LineSpacing
        {
            [DispIdAttribute(204)]
            get;
            [DispIdAttribute(204)]
            [param: In()]
            set;
        }

    }

    /// <summary>
    /// GRPictureBox控件的接口
    /// </summary>
    [ComImport]
    [GuidAttribute("C04A6148-7500-41EF-8062-BD89A0A92D40")]
    public interface IGRPictureBox : IGRControl, IGRObject
    {
        /// <summary>
        /// 绑定图片，进行显示
        /// </summary>
        string DataField
        {
            [DispIdAttribute(103)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [DispIdAttribute(103)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// 从文件中加载图片
        /// </summary>
        /// <param name="PathFile">图片路径，使用绝对路径</param>
        [DispIdAttribute(110)]
        void LoadFromFile([In()] [MarshalAsAttribute(UnmanagedType.BStr)] string PathFile);
    }

    /// <summary>
    /// 代表一个GRPageFooter对象
    /// </summary>
    [ComImport]
    [GuidAttribute("AACDAA8B-5EBB-4CC7-BCB9-C300FE7184A5")]
    public interface IGRPageFooter : IGRSection, IGRObject
    {
        
        /// <summary>
        /// 控件对象集合，用于获取和设置页脚上的控件对象。
        /// </summary>
        IGRControls Controls
        {
            [DispIdAttribute(3)]
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// 获取或设置报表是否在每页打印该页脚
        /// </summary>
        bool Visible
        {
            [DispIdAttribute(10)]
            get;
            [DispIdAttribute(10)]
            [param: In()]
            set;
        }
    }

    /// <summary>
    /// 代表一个GRPageHeader对象
    /// </summary>
    [ComImport]
    [GuidAttribute("7FC1D3A0-693F-486E-BDF3-02E98F50F9F3")]
    public interface IGRPageHeader : IGRSection, IGRObject
    {
        /// <summary>
        /// 控件对象集合，用于获取和设置页眉上的控件对象。
        /// </summary>
        IGRControls Controls
        {
            [DispIdAttribute(3)]
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// 获取或设置报表是否在每页打印该页眉
        /// </summary>
        bool Visible
        {
            [DispIdAttribute(10)]
            get;
            [DispIdAttribute(10)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 格式化脚本，利用文本表达式实现，在每页打印之前先计算脚本的值然后写入控件
        /// </summary>
        string FormatScript
        {
            [DispIdAttribute(20)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [DispIdAttribute(20)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
    }

    /// <summary>
    /// 一个对象，用于设置报模板的参数
    /// </summary>
    [ComImport]
    [GuidAttribute("23AF6C8A-0F15-45E3-A10D-9373BB15AC86")]
    public interface IGRParameter : IGRObject
    {
        
        /// <summary>
        /// 参数的数据类型
        /// </summary>
        GRParameterDataType DataType
        {
            [DispIdAttribute(1)]
            get;
            [DispIdAttribute(1)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 参数的名称
        /// </summary>
        string Name
        {
            [DispIdAttribute(2)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [DispIdAttribute(2)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// 参数的变量(以 Variant 型式返回)
        /// </summary>
        object Value
        {
            [DispIdAttribute(3)]
            [return: MarshalAsAttribute(UnmanagedType.Struct)]
            get;
            [DispIdAttribute(3)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// 参数的取值格式
        /// </summary>
        string Format
        {
            [DispIdAttribute(4)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [DispIdAttribute(4)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// 将参数以整型数取值
        /// </summary>
        int AsInteger
        {
            [DispIdAttribute(7)]
            get;
            [DispIdAttribute(7)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 将参数以字符型数取值
        /// </summary>
        string AsString
        {
            [DispIdAttribute(9)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [DispIdAttribute(9)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// 将参数以布尔型式取值
        /// </summary>
        bool AsBoolean
        {
            [DispIdAttribute(10)]
            get;
            [DispIdAttribute(10)]
            [param: In()]
            set;
        }
    }

    /// <summary>
    /// 代表一个 GRRecordset 对象
    /// </summary>
    [ComImport]
    [GuidAttribute("93CD76F7-5439-437F-8FA5-A650F2CA773C")]
    public interface IGRRecordset : IGRObject
    {
        /// <summary>
        /// 返回 GRFields 集合.
        /// </summary>
        IGRFields Fields
        {
            [DispIdAttribute(1)]
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// 跳过查询，只用于分组统计计算
        /// </summary>
        bool SkipQuery
        {
            [DispIdAttribute(4)]
            get;
            [DispIdAttribute(4)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 追加一行记录，同时活动行移动到该行，可以设置其他字段值
        /// </summary>
        [DispIdAttribute(30)]
        void Append();
        
        /// <summary>
        /// 将 GRField 对象的属性值发送到数据库表中。
        /// </summary>
        [DispIdAttribute(33)]
        void Post();
        
        /// <summary>
        /// 清空所有数据行，不删除字段
        /// </summary>
        [DispIdAttribute(43)]
        void Empty();
        
        /// <summary>
        ///  增加一个字段对象
        /// </summary>
        /// <param name="Name">字段名称:区分大小写，不同名称的字段可以同名</param>
        /// <param name="FieldType">字段类型：数值型（整型和浮点型）只有浮点型可以进行分组统计计算，日期型，布尔型，备注型（MEMO），Base64编码的图片型 (Image)</param>
        [DispIdAttribute(44)]
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IGRField AddField([In()] [MarshalAsAttribute(UnmanagedType.BStr)] string Name, [In()] GRFieldType FieldType);
    }
    
    /// <summary>
    /// 代表一个GRReportFooter对象
    /// </summary>
    [ComImport]
    [GuidAttribute("B2CC2C43-CF42-4E38-BDBB-5C04DF11793F")]
    public interface IGRReportFooter : IGRSection, IGRObject
    {
        
        /// <summary>
        /// 控件对象集合，用于获取和设置页脚上的控件对象。
        /// </summary>
        IGRControls Controls
        {
            [DispIdAttribute(3)]
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// 获取或设置报表页脚的名字。
        /// </summary>
        string Name
        {
            [DispIdAttribute(5)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [DispIdAttribute(5)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// 获取或设置报表页脚是否可见
        /// </summary>
        bool Visible
        {
            [DispIdAttribute(10)]
            get;
            [DispIdAttribute(10)]
            [param: In()]
            set;
        }
    }
    
    /// <summary>
    /// 代表一个GRReportHeader对象
    /// </summary>
    [ComImport]
    [GuidAttribute("F82DF93F-5FF2-40A6-B50B-016666EC08CA")]
    public interface IGRReportHeader : IGRSection, IGRObject
    {
        /// <summary>
        /// 控件对象集合，用于获取和设置页眉上的控件对象。
        /// </summary>
        IGRControls Controls
        {
            [DispIdAttribute(3)]
            [return: MarshalAsAttribute(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// 获取或设置页眉高度
        /// </summary>
        double Height
        {
            [DispIdAttribute(4)]
            get;
            [DispIdAttribute(4)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 获取或设置报表页眉的名字。
        /// </summary>
        string Name
        {
            [DispIdAttribute(5)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [DispIdAttribute(5)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// 获取或设置一个布尔值，该值指示是否延伸该部件的高度以完全显示所有打印对象。
        /// </summary>
        bool CanGrow
        {
            [DispIdAttribute(6)]
            get;
            [DispIdAttribute(6)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 获取或设置一个布尔值，该值指示是否缩小该部件的高度以消除空区域。。
        /// </summary>
        bool CanShrink
        {
            [DispIdAttribute(7)]
            get;
            [DispIdAttribute(7)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 获取或设置报表页眉是否可见
        /// </summary>
        bool Visible
        {
            [DispIdAttribute(10)]
            get;
            [DispIdAttribute(10)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 格式化脚本，利用文本表达式实现，在每页打印之前先计算脚本的值然后写入控件
        /// </summary>
        string FormatScript
        {
            [DispIdAttribute(20)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [DispIdAttribute(20)]
            [param: In()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// 要打印的下一个部件之前打印分隔符。
        /// </summary>
        GRNewPageStyle NewPage
        {
            [DispIdAttribute(106)]
            get;
            [DispIdAttribute(106)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// 获取或设置一个布尔值，该值指示该部件是否应于每页打印。
        /// </summary>
        bool RepeatOnPage
        {
            [DispIdAttribute(107)]
            get;
            [DispIdAttribute(107)]
            [param: In()]
            set;
        }
    }
}
