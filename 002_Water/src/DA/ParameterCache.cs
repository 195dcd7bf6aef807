/*
 * Caches copies of command parameters, keyed by connection string plus command text. The first
 * call for a key stores clones of the command's parameters, and later calls for the same key
 * append fresh clones to the command. Clones are made both when storing and when reading, so no
 * parameter object is shared between the cache and a command or between two commands. The table is
 * wrapped with Hashtable.Synchronized.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using Water.Util;

namespace Water.DA
{
	public class ParameterCache
	{
		private Hashtable parameterCache = Hashtable.Synchronized(new Hashtable());
		

		
		public void SetParameters(System.Data.Common.DbCommand command, Database database)
		{
			if (command == null)
				throw new ArgumentNullException("command");
			if (database == null)
				throw new ArgumentNullException("database");
			// If the entry is not cached, a copy of the command's parameters is stored and the
			// command is left untouched.
			if (IsParameterCached(database, command))
			{
				AddParametersFromCached(command, database);
			}
			else
			{
				AddParameterToCache(database.ConnectionString, command, CreateParameterCopy(command));
			}
		}

		protected virtual void AddParametersFromCached(System.Data.Common.DbCommand command, Database database)
		{
			// Each call returns new clones, so the cached array itself is never handed to a
			// command.
			IDataParameter[] newParameters = GetCachedParameter(database.ConnectionString, command);
			foreach (IDataParameter newParameter in newParameters)
			{
				// The clones are appended after any parameters the command already holds.
				command.Parameters.Add(newParameter);
			}
		}

		public static System.Data.IDataParameter[] CloneParameters(System.Data.IDataParameter[] originalParameters)
		{
			System.Data.IDataParameter[] clonedParameters = new System.Data.IDataParameter[originalParameters.Length];
			int i = 0, j = originalParameters.Length;
			while (i < j)
			{
				// Every element must implement ICloneable; otherwise the cast throws
				// InvalidCastException.
				clonedParameters[i] = (System.Data.IDataParameter)((ICloneable)originalParameters[i]).Clone();
				i++;
			}
			return clonedParameters;
		}
		
		protected virtual void Clear() {
			parameterCache.Clear();
		}
		
		private void AddParameterToCache(string connectionString, System.Data.IDbCommand command, System.Data.IDataParameter[] parameters){
			//key: connectionString + command text
			string cmdText = command.CommandText;
			string key = CreateHashKey(connectionString, cmdText);

			// The indexer overwrites any entry already stored under the same key.
			parameterCache[key] = parameters;
		}
		
		private System.Data.IDataParameter[] GetCachedParameter(string connectionString, System.Data.IDbCommand command){
			string cmdText = command.CommandText;
			string key = CreateHashKey(connectionString, cmdText);

			System.Data.IDataParameter[] cachedParameters = (System.Data.IDataParameter[])parameterCache[key];

			return CloneParameters(cachedParameters);
		}
		
		public bool IsParameterCached(Database database, System.Data.Common.DbCommand command)
		{
			string cacheKey = CreateHashKey(database.ConnectionString, command.CommandText);
			// A missing key reads back as null from a Hashtable, so it counts as not cached.
			return !(parameterCache[cacheKey] == null);
		}
		
		private static System.Data.IDataParameter[] CreateParameterCopy(System.Data.Common.DbCommand command)
		{
			System.Data.IDataParameterCollection collection = command.Parameters;
			System.Data.IDataParameter[] parameterCopy = new System.Data.IDataParameter[collection.Count];
			collection.CopyTo(parameterCopy, 0);
			return CloneParameters(parameterCopy);
		}
		
		private static string CreateHashKey(string connectionString, string storedProcedure)
		{
			// For example, connection string "cs" and command text "GetUser" give the key
			// "cs:GetUser"; the same text on another connection string is a separate entry.
			return connectionString + ":" + storedProcedure;
		}
	}
}
