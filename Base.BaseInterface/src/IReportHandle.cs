namespace Base.BaseInterface
{
	/// <summary>
	/// 报表保存打开接口，提供给软件工具自己实现报表的逻辑处理：
	///                         就是软件工具再创建以此接口为父类的子类，然后Open时就处理做系列的判断，
	///                         然后一系列的操作，而这部分逻辑不同软件工具都不一样，暂时无法抽象提取出来
	///                         的（例如：解密编码报表的加工步骤就不一样）
	/// </summary>
	public interface IReportHandle
	{
		/// <summary>
		/// 打开报表
		/// </summary>
		/// <param name="path">报表路径</param>
		/// <param name="isCompressed">是否压缩</param>
		/// <returns>成功返回true反之false</returns>
		bool Open(string path, bool isCompressed);

		/// <summary>
		/// 保存报表
		/// </summary>
		/// <param name="path">报表路径</param>
		/// <param name="compressFilePath">压缩路径</param>
		/// <param name="isCompressed">压缩标志</param>
		/// <returns>成功返回true反之false</returns>
		bool Save(string path, string compressFilePath, bool isCompressed);

		/// <summary>
		/// 保存报表 结算器存储对应格式
		/// </summary>
		/// <param name="path">报表路径</param>
		/// <param name="compressFilePath">压缩路径</param>
		/// <param name="isCompressed">压缩标志</param>
		/// <returns>成功返回true反之false</returns>
		bool SaveSettlement(string path, string compressFilePath, bool isCompressed);
	}
}
