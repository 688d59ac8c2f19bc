namespace Com.MelsaTo.FrameworkCommon.Utility
{
	/// <summary>
	/// This class is used for the downloadinformation for assemblys.
	/// </summary>
	public class AssemblyInfo
	{
		private string assemblyPath;
		private string assemblyFileName;
		private string assemblyName;
		private AssemblyUpdateType assemblyUpdateType = AssemblyUpdateType.applicationDownload;
		
		public AssemblyUpdateType AssemblyUpdateType
		{
			get
			{
				return assemblyUpdateType;
			}
			set
			{
				assemblyUpdateType = value;
			}
		}

		public string AssemblyName
		{
			get
			{
				return assemblyName;
			}
			set
			{
				assemblyName = value;
			}
		}

		public string AssemblyPath
		{
			get
			{
				return assemblyPath;
			}
			set
			{
				assemblyPath = value;
			}
		}

		public string AssemblyFileName
		{
			get
			{
				return assemblyFileName;
			}
			set
			{
				assemblyFileName = value;
			}
		}
	}
}
