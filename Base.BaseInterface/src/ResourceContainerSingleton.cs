/*
 * Holds one process-wide container that forwards resource lookups by path to an injected
 * IResourceOwner; SetResourceOwner must be called first, or every lookup yields null and
 * IsUsingResourceLib false.
 */
using System.Runtime;
namespace Base.BaseInterface
{
	// 唯一的资管库容器，由整体软件创建，并通过注入的方式交给调用了资源库的对象进行Get对应路径的资源库
	public class ResourceContainerSingleton
	{
		private static ResourceContainerSingleton objInstance = null;
		private IResourceOwner m_resOwer = null;
		private ResourceContainerSingleton()
		{
		}
		public static ResourceContainerSingleton getInstance()
		{
			if (objInstance == null)
				objInstance = new ResourceContainerSingleton();
			return objInstance;
		}
		public void SetResourceOwner(IResourceOwner resOwner)
		{
			m_resOwer = resOwner;
		}
		public object GetResourceByPath(string path)
		{
			if (m_resOwer != null)
				return m_resOwer.GetResourceByPath(path);
			else
				return null;
		}
		public bool IsUsingResourceLib(string path)
		{
			// Runs the full owner lookup, so any non-null resource counts as in use.
			if (m_resOwer != null && m_resOwer.GetResourceByPath(path) != null)
				return true;
			else
				return false;
		}
	}
}
