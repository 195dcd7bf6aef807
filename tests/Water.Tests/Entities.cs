/*
 * Declares the entity classes the tests map through Data/Entity.xml, with one BaseDAL<T> subclass
 * for each. The DAL classes add nothing, so every query goes through BaseDAL, and the entity type
 * picks the mapping. Unmapped is left without a mapping, and DatabaseTests registers Scratch at
 * run time.
 */
using Water.Architecture2.DAL;
using Water.Architecture2.Model;

namespace Water.Tests
{
    // The entities of Data/Entity.xml, each with a DAL as a project declares them.
    public class Region : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class Country : BaseEntity
    {
        public int Id { get; set; }
        public string CountryName { get; set; }
        public int RegionId { get; set; }
        /// <summary>
        /// Not a column of countries; it is filled through the region reference.
        /// </summary>
        public string RegionName { get; set; }
    }

    public class Sale : BaseEntity
    {
        /// <summary>
        /// Sale's mapping has no single key, and the tests expect its key-based DAL methods to
        /// refuse.
        /// </summary>
        public string Region { get; set; }
        public string Quarter { get; set; }
        public int Amount { get; set; }
    }

    public class Note : BaseEntity
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public string Stamp { get; set; }
    }

    public class EuropeCountry : BaseEntity
    {
        public int Id { get; set; }
        public string CountryName { get; set; }
    }

    public class MenuEntry : BaseEntity
    {
        public int Id { get; set; }
        public int ParentId { get; set; }
        public string Name { get; set; }
        public string IsLeaf { get; set; }
        public string Site { get; set; }
    }

    public class Unmapped : BaseEntity
    {
    }

    public class Scratch : BaseEntity
    {
    }

    public class RegionDAL : BaseDAL<Region> { }
    public class CountryDAL : BaseDAL<Country> { }
    public class SaleDAL : BaseDAL<Sale> { }
    public class NoteDAL : BaseDAL<Note> { }
    public class MenuEntryDAL : BaseDAL<MenuEntry> { }
    public class EuropeCountryDAL : BaseDAL<EuropeCountry> { }
    public class UnmappedDAL : BaseDAL<Unmapped> { }
    public class ScratchDAL : BaseDAL<Scratch> { }
}
