/*
 * Business-layer base that builds its DAL on first use and keeps it for the life of this BLL
 * instance; each query method hands its WhereFields straight through and returns the DAL's DataSet
 * unchanged.
 */
using System.Data;
using System.Reflection;
using Water.Architecture2.EntityXML;
using Water.Architecture2.IDAL;
using Water.Architecture2.Model;

namespace Water.Architecture2.BLL
{
    /// <summary>
    /// 业务基类: passes each call on to the DAL that the entity's mapping names with dal-class and
    /// dal-assembly.
    /// </summary>
    public class BaseBLL<TEntity, TDAL>
        where TEntity : BaseEntity, new()
        where TDAL : IBaseDAL<TEntity>
    {
        private TDAL dal;

        private TDAL DAL
        {
            get
            {
                // Created once, then reused. The entity's mapping must already be registered, as
                // Application_Start does by parsing Entity.xml, because the lookup key is the
                // entity's full type name.
                if (dal == null)
                {
                    EntityMapping mapping = EntityMappingContainer.Get(typeof(TEntity).ToString());
                    dal = (TDAL)Assembly.Load(mapping.DalAssembly).CreateInstance(mapping.DalClass);
                }
                return dal;
            }
        }

        public virtual DataSet GetSelf(WhereFields whereFields)
        {
            return DAL.GetSelf(whereFields);
        }

        public virtual DataSet FindToDataSet(WhereFields whereFields)
        {
            return DAL.FindToDataSet(whereFields);
        }
    }
}
