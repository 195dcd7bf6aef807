/*
 * Declares the generic data-access contract for an entity type T, which must derive from
 * BaseEntity and have a parameterless constructor. Operations come as overload families that
 * differ in how rows are chosen: a Hashtable of fields, a WhereFields object, one field name and
 * value, an int id, or an entity instance. Reads return a List<T>, a DataSet or a data reader,
 * with an optional start row and page size and an optional sort expression. A matrix group takes
 * column, group and value field names together with a SummaryType.
 */
using System.Data;
using System.Collections;
using System.Collections.Generic;
using Water.Architecture2.Model;
using System.Data.Common;
using Water.Cache;
using System.Web.Caching;
using System.Web.SessionState;
using Water.Web.Controls;

namespace Water.Architecture2.IDAL
{
    /// <summary>
    /// The new() constraint lets implementations construct T instances directly.
    /// </summary>
    public interface IBaseDAL<T> where T : BaseEntity, new()
    {
        #region Add new feature modules
        /// <summary>
        /// Existence checks accept every selector kind used below: WhereFields, a field Hashtable,
        /// one name and value pair, or an int id.
        /// </summary>
        bool IsExist(WhereFields whereFields);
        bool IsExist(Hashtable fields);
        bool IsExist(string fieldName, object fieldValue);
        bool IsExist(int id);
        /// <summary>
        /// GetMaxId and the parameterless GetCount take no filter; the other GetCount forms take a
        /// Hashtable or WhereFields.
        /// </summary>
        int GetMaxId();
        int GetCount();
        int GetCount(Hashtable fields);
        int GetCount(WhereFields whereFields);
        /// <summary>
        /// Takes the same matrix arguments as FindMatrixToDataReader, including a DataView of
        /// matrix columns, the type GetMatrixColumns returns.
        /// </summary>
        int GetMatrixCount(WhereFields whereFields, string matrixColumnField, string groupField, string valueField, SummaryType summaryType, DataView matrixColumns);
        #endregion

        #region Insert
        /// <summary>
        /// Each insert form has a twin without the DbTransaction argument; the values come either
        /// as a Hashtable or as a T instance.
        /// </summary>
        int Insert(Hashtable fields, DbTransaction trans);
        int Insert(Hashtable fields);
        int Insert(T obj, DbTransaction trans);
        int Insert(T obj);
        #endregion

        #region Delete
        /// <summary>
        /// Each delete selector is paired with a transaction overload, except Delete(int id), which
        /// takes no transaction.
        /// </summary>
        int Delete(WhereFields whereFields, DbTransaction trans);
        int Delete(WhereFields whereFields);
        int Delete(Hashtable fields, DbTransaction trans);
        int Delete(Hashtable fields);
        int Delete(int id);
        int Delete(T obj, DbTransaction trans);
        int Delete(T obj);
        #endregion

        #region Update
        /// <summary>
        /// Update takes new values as a Hashtable or a T, then a WhereFields, a Hashtable of fields
        /// or an id to select rows; only the id forms lack a DbTransaction overload.
        /// </summary>
        int Update(Hashtable updateFields, WhereFields whereFields, DbTransaction trans);
        int Update(Hashtable updateFields, WhereFields whereFields);
        int Update(Hashtable updateFields, Hashtable fields, DbTransaction trans);
        int Update(Hashtable updateFields, Hashtable fields);
        int Update(Hashtable updateFields, int id);
        int Update(T obj, WhereFields whereFields, DbTransaction trans);
        int Update(T obj, WhereFields whereFields);
        int Update(T obj, Hashtable fields, DbTransaction trans);
        int Update(T obj, Hashtable fields);
        int Update(T obj, int id);
        #endregion

        #region GetAll
        /// <summary>
        /// GetAll comes in four shapes for each result type: plain, sorted, paged by startRowIndex
        /// and pageSize, and both paged and sorted.
        /// </summary>
        List<T> GetAll();
        List<T> GetAll(string sortExpress);
        List<T> GetAll(int startRowIndex, int pageSize);
        List<T> GetAll(int startRowIndex, int pageSize, string sortExpress);

        DataSet GetAllToDataSet();
        DataSet GetAllToDataSet(string sortExpress);
        DataSet GetAllToDataSet(int startRowIndex, int pageSize);
        DataSet GetAllToDataSet(int startRowIndex, int pageSize, string sortExpress);

        /// <summary>
        /// These return DbDataReader, while the FindToDataReader forms return the IDataReader
        /// interface.
        /// </summary>
        DbDataReader GetAllToDataReader();
        DbDataReader GetAllToDataReader(string sortExpress);
        DbDataReader GetAllToDataReader(int startRowIndex, int pageSize);
        DbDataReader GetAllToDataReader(int startRowIndex, int pageSize, string sortExpress);
        #endregion

        #region Find
        /// <summary>
        /// FindByID is the only lookup that returns a single T.
        /// </summary>
        T FindByID(int id);

        /// <summary>
        /// Find repeats GetAll's four shapes, once for a Hashtable of fields and once for
        /// WhereFields, and the ToDataSet and ToDataReader groups repeat that same grid.
        /// </summary>
        List<T> Find(Hashtable fields);
        List<T> Find(Hashtable fields, string sortExpress);
        List<T> Find(Hashtable fields, int startRowIndex, int pageSize);
        List<T> Find(Hashtable fields, int startRowIndex, int pageSize, string sortExpress);

        List<T> Find(WhereFields whereFields);
        List<T> Find(WhereFields whereFields, string sortExpress);
        List<T> Find(WhereFields whereFields, int startRowIndex, int pageSize);
        List<T> Find(WhereFields whereFields, int startRowIndex, int pageSize, string sortExpress);


        DataSet FindToDataSet(Hashtable fields);
        DataSet FindToDataSet(Hashtable fields, string sortExpress);
        DataSet FindToDataSet(Hashtable fields, int startRowIndex, int pageSize);
        DataSet FindToDataSet(Hashtable fields, int startRowIndex, int pageSize,string sortExpress);

        DataSet FindToDataSet(WhereFields whereFields);
        DataSet FindToDataSet(WhereFields whereFields, string sortExpress);
        DataSet FindToDataSet(WhereFields whereFields, int startRowIndex, int pageSize);
        DataSet FindToDataSet(WhereFields whereFields, int startRowIndex, int pageSize, string sortExpress);

        IDataReader FindToDataReader(Hashtable fields);
        IDataReader FindToDataReader(Hashtable fields, string sortExpress);
        IDataReader FindToDataReader(Hashtable fields, int startRowIndex, int pageSize);
        IDataReader FindToDataReader(Hashtable fields, int startRowIndex, int pageSize, string sortExpress);

        IDataReader FindToDataReader(WhereFields whereFields);
        IDataReader FindToDataReader(WhereFields whereFields, string sortExpress);
        IDataReader FindToDataReader(WhereFields whereFields, int startRowIndex, int pageSize);
        IDataReader FindToDataReader(WhereFields whereFields, int startRowIndex, int pageSize, string sortExpress);

        /// <summary>
        /// Matrix reads add matrixColumnField, groupField, valueField, a SummaryType and the
        /// DataView of columns to the usual sort and paging arguments, again in four shapes.
        /// </summary>
        IDataReader FindMatrixToDataReader(WhereFields whereFields, string matrixColumnField, string groupField, string valueField, SummaryType summaryType, DataView matrixColumns);
        IDataReader FindMatrixToDataReader(WhereFields whereFields, string sortExpress, string matrixColumnField, string groupField, string valueField, SummaryType summaryType, DataView matrixColumns);
        IDataReader FindMatrixToDataReader(WhereFields whereFields, int startRowIndex, int pageSize, string matrixColumnField, string groupField, string valueField, SummaryType summaryType, DataView matrixColumns);
        IDataReader FindMatrixToDataReader(WhereFields whereFields, int startRowIndex, int pageSize, string sortExpress, string matrixColumnField, string groupField, string valueField, SummaryType summaryType, DataView matrixColumns);
        /// <summary>
        /// The only method here returning a DataView; it takes its own sort expression for the
        /// matrix columns.
        /// </summary>
        DataView GetMatrixColumns(WhereFields whereFields, string matrixColumnField, string groupField, string valueField, SummaryType summaryType, string matrixColumnSortExpress);

        /// <summary>
        /// GetSelf returns a DataSet, either unfiltered or filtered by a WhereFields.
        /// </summary>
        DataSet GetSelf();
        DataSet GetSelf(WhereFields whereFields);

        #endregion
    }
}
