/*
 * Builds a Database subclass chosen by configuration. The connection string's provider name is
 * looked up as an app-setting key, and the value found there is taken as a type name. That type is
 * loaded from the assembly that defines Database and created by reflection. The parameterless
 * overload uses the default connection string and the default constructor, while the named
 * overload passes the connection string name to a constructor that takes one string.
 */
using System;
using System.Data.SqlClient;
using Water.Util;


namespace Water.DA
{
	/// <summary>
	/// Create and return a Database instance base on configuration setting
	/// </summary>
	public sealed class DatabaseFactory
	{
		#region public method

		public static Database CreateDatabase()
		{
						string providerName = GetProviderName();
			string assemblyString=GetDatabaseClassNameByProviderName(providerName);
			return CreateDatabaseByClassName(assemblyString);
		}

		public static Database CreateDatabase(string connectionStringName)
		{
			string providerName = GetProviderName(connectionStringName);
			string assemblyString=GetDatabaseClassNameByProviderName(providerName);
			// The chosen type needs a public constructor taking exactly one string, the connection
			// string name; otherwise Activator.CreateInstance throws MissingMethodException.
			string[] param=new string[]{connectionStringName};
			return CreateDatabaseByClassName(assemblyString,param);
		}

		#endregion public method

		#region private method

		static string GetProviderName()
		{
			System.Configuration.ConnectionStringSettings css=Configuration.GetConnectionString();
			return css.ProviderName;
		}

		static string GetProviderName(string connectionStringName)
		{
			System.Configuration.ConnectionStringSettings css=Configuration.GetConnectionString(connectionStringName);
			return css.ProviderName;
		}

		static string GetDatabaseClassNameByProviderName(string providerName)
		{
			return Configuration.GetAppSetting(providerName);
		}

		#endregion private method


		static Database CreateDatabaseByClassName(string className)
		{
			try
			{
				string dalAssembly=typeof(Database).AssemblyQualifiedName;
				// Keeps everything from the first comma of Database's assembly-qualified name,
				// which is the assembly part, so the configured class name is resolved only in
				// that assembly.
				string dalAssemblyForType=dalAssembly.Substring(dalAssembly.IndexOf(','));
				// Type.GetType returns null for a name it cannot resolve, and
				// Activator.CreateInstance then throws ArgumentNullException.
				System.Type type = System.Type.GetType(className + dalAssemblyForType);
				return (Database)System.Activator.CreateInstance(type);
			}
			catch
			{				
				throw;
			}
		}
		static Database CreateDatabaseByClassName(string className,string[] param)
		{
			try
			{
				string dalAssembly=typeof(Database).AssemblyQualifiedName;
				string dalAssemblyForType=dalAssembly.Substring(dalAssembly.IndexOf(','));
				System.Type type = System.Type.GetType(className + dalAssemblyForType);
				return (Database)System.Activator.CreateInstance(type,param);
			}
			catch
			{				
				throw;
			}
		}
	}
}
