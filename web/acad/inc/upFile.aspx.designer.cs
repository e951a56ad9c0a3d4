/// <summary>
/// admin_inc_upFile 的部分类。
/// </summary>
public partial class admin_inc_upFile {
    
    /// <summary>
    /// imageFileUpLoad 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.FileUpload imageFileUpLoad;
    
    /// <summary>
    /// actionUpLoad 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button actionUpLoad;
    
    /// <summary>
    /// uploadps 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl uploadps;
}
