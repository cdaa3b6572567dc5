/*
 * Adds typed table accessors to SGGLDB, one expression-bodied property per entity, each calling
 * GetTable<T>() when read. Queries written against a returned Table<T> are translated to SQL and
 * run only when enumerated. InsertOnSubmit or DeleteOnSubmit on a table queue changes until
 * SubmitChanges.
 */
using System.Data.Linq;

namespace Model
{
    public partial class SGGLDB
    {
        /// <summary>
        /// Each property's name matches its entity type, so db.Base_ActType and
        /// GetTable&lt;Base_ActType&gt;() give the same table; the property keeps no field of its
        /// own.
        /// </summary>
        public Table<Base_ActType> Base_ActType => GetTable<Base_ActType>();
        public Table<Base_Const> Base_Const => GetTable<Base_Const>();
        public Table<Base_Contractor> Base_Contractor => GetTable<Base_Contractor>();
        public Table<Base_Currency> Base_Currency => GetTable<Base_Currency>();
        public Table<Base_Discipline> Base_Discipline => GetTable<Base_Discipline>();
        public Table<Base_DisciplineCategory> Base_DisciplineCategory => GetTable<Base_DisciplineCategory>();
        public Table<Base_DisciplinesWBS> Base_DisciplinesWBS => GetTable<Base_DisciplinesWBS>();
        public Table<Base_FOOffset> Base_FOOffset => GetTable<Base_FOOffset>();
        public Table<Base_FOType> Base_FOType => GetTable<Base_FOType>();
        public Table<Base_FileType> Base_FileType => GetTable<Base_FileType>();
        public Table<Base_HyperLinkSet> Base_HyperLinkSet => GetTable<Base_HyperLinkSet>();
        public Table<Base_Item> Base_Item => GetTable<Base_Item>();
        public Table<Base_PriceScheme> Base_PriceScheme => GetTable<Base_PriceScheme>();
        public Table<Base_QuantityDesctiption> Base_QuantityDesctiption => GetTable<Base_QuantityDesctiption>();
        public Table<Base_TaxRate> Base_TaxRate => GetTable<Base_TaxRate>();
        public Table<Base_TemplateType> Base_TemplateType => GetTable<Base_TemplateType>();
        public Table<Base_Type> Base_Type => GetTable<Base_Type>();
        /// <summary>
        /// EMC_ and Sys_ entities are exposed in this group the same way as the Base_ ones.
        /// </summary>
        public Table<EMC_ViolationClause> EMC_ViolationClause => GetTable<EMC_ViolationClause>();
        public Table<EMC_Punishment> EMC_Punishment => GetTable<EMC_Punishment>();
        public Table<Sys_Const> Sys_Const => GetTable<Sys_Const>();
    }
}
