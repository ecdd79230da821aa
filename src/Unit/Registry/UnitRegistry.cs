using System.Collections.Generic;
using System.Linq;
using ReusableScripts.Generic;

namespace Unit.Registry
{
    /// <summary>
    /// Singleton instance of UnitRegistry that is populated with data at game start and includes methods for loading unit data on demand.	
    /// </summary>
    public abstract class UnitRegistry<T, SummaryDataType, UnitDataType, UnitDataInterface, UnitSummaryInterface> : Singleton<T>
        where T : class, new()
        where SummaryDataType : UnityEngine.ScriptableObject, CharacterData.IEditorUnit, UnitSummaryInterface // SummaryDataType - the summary data class or inherited character data class
        where UnitDataType : UnitData, UnitDataInterface // UnitDataType - the data class that inherits from UnitData that we want to load a unit summary's data from
        where UnitDataInterface : IUnitData // UnitDataInterface - the interface of the data class we want to load
        where UnitSummaryInterface : ISummaryData // UnitSummaryInterface - the interface of the summary data class (CharacterData or CharacterSummaryData) that we have a collection of
    {
        // **********************
        // ** Abstract Members **
        // **********************

        /// <summary>
        /// The folder path to data for a specific unit.
        /// ie. "Assets/Resources/CharacterData/Enemies"
        /// </summary>
        public abstract string UnitDataFolderPath { get; }

        /// <summary>
        /// The folder path to summary data for a specific unit.
        /// ie. "Assets/Resources/CharacterData/Player"
        /// </summary>
        public abstract string UnitSummaryFolderPath { get; }

        /// <summary>
        /// Generate the file name for a specific unit summary.
        /// </summary>
        protected abstract string GenerateFileName(UnitSummaryInterface unitSummary);

        // ***************************
        // ** Constructors/Operators **
        // ***************************

        protected UnitRegistry()
        {
            // The dictionary is filled once, when the singleton is first constructed, so summaries
            // added to resources later are not seen.
            PopulateUnitSummaries();
        } 

        // ********************
        // ** Public Members **
        // ********************

        /// <summary>
        /// The list of all unit summaries in the registry.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<UnitSummaryInterface> UnitSummaries
        {
            // Builds a new list on every access; callers get a snapshot and should cache it rather
            // than read it in a loop.
            get { return _units.Values.Cast<UnitSummaryInterface>().ToList().AsReadOnly(); }
        }

        /// <summary>
        /// Loads unit's data.
        /// </summary>
        public UnitDataInterface GetUnitData(UnitSummaryInterface unitSummary)
        {
            // Throws KeyNotFoundException before any asset work if the summary is not registered.
            ValidateUniqueIdentifierIsInDictionary(unitSummary.Identifier);

            // Remove/de-allocate assets from memory that are currently unused.
            UnityEngine.Resources.UnloadUnusedAssets();

            // Create the file path requested for the asset. 
            string assetFilePath = string.Format("{0}/{1}", UnitDataFolderPath, GenerateFileName(unitSummary));

            // Load the asset (unit data) from the folder directory and file path given.
            return UnityEngine.Resources.Load<UnitDataType>(assetFilePath);
        }

        /// <summary>
        /// Loads the unit's data based on the unit identifier given.
        /// </summary>
        public UnitDataInterface GetUnitData(string identifier)
        {
            // The indexer throws KeyNotFoundException for an unknown identifier, so this overload
            // fails before reaching the validation in the other one.
            UnitSummaryInterface summaryData = _units[identifier];
            return GetUnitData(summaryData);
        }


        // *********************
        // ** Protected Members **
        // *********************

        protected Dictionary<string, SummaryDataType> _units;

        protected void PopulateUnitSummaries()
        {
            _units = new Dictionary<string, SummaryDataType>();

            // Load all unit summaries into a list.
            SummaryDataType[] unitSummaries = UnityEngine.Resources.LoadAll<SummaryDataType>(UnitSummaryFolderPath);

            // Add all unit summaries to the dictionary of units.
            for(int i = 0; i < unitSummaries.Length; i++)
            {
                UnitSummaryInterface unitSummary = unitSummaries[i];
                // Add throws on a duplicate Identifier, so two summary assets sharing an
                // identifier stop the registry from being built.
                _units.Add(unitSummary.Identifier, unitSummaries[i]);
            }
        }

        /// <summary>
        /// Verifies the unique identifier is contained in the registry based on the key, otherwise throws a 
        /// <see cref="System.Collections.Generic.KeyNotFoundException"/>
        /// </summary>
        /// <param name="identifier">The unique identifier to verify is in the list of registered unit identifiers.</param>
        protected void ValidateUniqueIdentifierIsInDictionary(string identifier)
        {
            // Ordinal key lookup, so identifiers are case-sensitive.
            if(_units.Keys.Contains(identifier) == false)
            {
                throw new KeyNotFoundException(string.Format("There was no unit summary with a matching identifier found in the list of all unit ID's. Unit ID passed in: {0}", identifier));
            }
        }
    }
}
