/*
 * Adds eighteen Table properties to SGGLDB. GetTable resolves each entity type through the
 * AttributeMappingSource the context was built with, so a type lacking a Table attribute makes its
 * property throw InvalidOperationException when read.
 */
using System.Data.Linq;

namespace Model
{
    /// <summary>
    /// Tables of the public information module (welding base lists, standards and laws files, welder violations).
    /// </summary>
    public partial class SGGLDB
    {
        public Table<Base_Components> Base_Components => GetTable<Base_Components>();
        public Table<Base_DNCompare> Base_DNCompare => GetTable<Base_DNCompare>();
        public Table<Base_Defect> Base_Defect => GetTable<Base_Defect>();
        public Table<Base_DetectionRate> Base_DetectionRate => GetTable<Base_DetectionRate>();
        public Table<Base_GrooveType> Base_GrooveType => GetTable<Base_GrooveType>();
        public Table<Base_WeldType> Base_WeldType => GetTable<Base_WeldType>();
        public Table<Base_WeldingMethod> Base_WeldingMethod => GetTable<Base_WeldingMethod>();
        public Table<Base_PipingClass> Base_PipingClass => GetTable<Base_PipingClass>();
        public Table<Base_PipingClassDetail> Base_PipingClassDetail => GetTable<Base_PipingClassDetail>();
        /// <summary>
        /// Base_PipingClassDetail and View_Base_PipingClassDetail are separate entity types.
        /// Queries always run against the database, so inserts queued on one show up in no query
        /// until SubmitChanges has written them.
        /// </summary>
        public Table<View_Base_PipingClassDetail> View_Base_PipingClassDetail => GetTable<View_Base_PipingClassDetail>();
        public Table<Base_WelderViolationType> Base_WelderViolationType => GetTable<Base_WelderViolationType>();
        public Table<Welder_Violation> Welder_Violation => GetTable<Welder_Violation>();
        public Table<FileControl_CompanyStandards> FileControl_CompanyStandards => GetTable<FileControl_CompanyStandards>();
        public Table<FileControl_DomesticLawsRegulations> FileControl_DomesticLawsRegulations => GetTable<FileControl_DomesticLawsRegulations>();
        public Table<FileControl_DomesticStandards> FileControl_DomesticStandards => GetTable<FileControl_DomesticStandards>();
        public Table<FileControl_ForeignStandards> FileControl_ForeignStandards => GetTable<FileControl_ForeignStandards>();
        /// <summary>
        /// Queries through these two tables are deferred. Building a Where clause sends nothing,
        /// and each new enumeration sends the query again.
        /// </summary>
        public Table<Pipeline_WeldJoint> Pipeline_WeldJoint => GetTable<Pipeline_WeldJoint>();
        public Table<Batch_NDEItem> Batch_NDEItem => GetTable<Batch_NDEItem>();
    }
}
