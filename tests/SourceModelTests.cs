/*
 * Composes the plug-in's assembly with MEF the way a host does, then checks what the host would
 * find. It expects exactly one instrument factory with its name, importance and display name, two
 * document types keyed by model definition type, and one soft front panel. It also checks the
 * envoy service factories that bind to those document types. Each test builds its own container
 * through ComposePlugin and disposes it. Display names are read by resolving the resource type and
 * key held in the export metadata through a ResourceManager.
 */
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using System.Resources;
using NationalInstruments.InstrumentFramework.Document.SourceModel;
using NationalInstruments.InstrumentFramework.Plugins;
using NationalInstruments.InstrumentFramework.RFSigAn.SourceModel;
using NationalInstruments.ProjectExplorer;
using NationalInstruments.SoftFrontPanel.Design;
using NationalInstruments.SourceModel.Envoys;
using Xunit;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Tests
{
    /// <summary>
    /// Registration with the host: the plug-in's exports as MEF composition finds them.
    /// </summary>
    public class SourceModelTests
    {
        /// <summary>
        /// Composes the plug-in's assembly as a host does. The views cannot be loaded without WPF, so the
        /// catalog holds the types that load here, where AssemblyCatalog would take all of them.
        /// </summary>
        internal static CompositionContainer ComposePlugin()
        {
            // Filled either from the whole assembly or, when some types fail to load, from the
            // subset that did load.
            Type[] types;
            try
            {
                // GetTypes throws ReflectionTypeLoadException as soon as any type in the assembly
                // cannot be loaded, such as a view that needs WPF.
                types = typeof(InstrumentFactory).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // The exception's Types array has a null slot for each type that failed to load,
                // so those slots are dropped before the catalog is built from the rest.
                types = e.Types.Where(type => type != null).ToArray();
            }

            // The container is returned to the caller, who must dispose it; both tests do this
            // with a using declaration.
            return new CompositionContainer(new TypeCatalog(types));
        }

        private static string Resource(IDictionary<string, object> metadata, string typeKey, string key)
        {
            // The metadata holds a Type whose resources are read and a string key. A missing key
            // makes GetString return null rather than throw, and a metadata value of another type
            // fails the cast.
            return new ResourceManager((Type)metadata[typeKey]).GetString((string)metadata[key]);
        }

        [Fact]
        public void HostFindsTheInstrumentItsDocumentTypesAndPanelWithTheirNames()
        {
            using var container = ComposePlugin();

            // Assert.Single fails on zero or several factory exports. The metadata view is a plain
            // dictionary, so each value is looked up by its string key.
            var factory = Assert.Single(container.GetExports<IInstrumentFactory, IDictionary<string, object>>());
            Assert.IsType<InstrumentFactory>(factory.Value);
            Assert.Equal("NationalInstruments.InstrumentFramework.RFSigAn", factory.Metadata["UnlocalizedInstrumentName"]);
            Assert.Equal(0.1433, factory.Metadata["RelativeImportance"]);
            Assert.Equal("RF Signal Analyzer", Resource(factory.Metadata, "ResourceType", "DisplayNameKey"));

            var documents = container.GetExports<object, IDictionary<string, object>>("DocumentType")
                .ToDictionary(export => (string)export.Metadata["ModelDefinitionType"]);
            // Sorting the keys makes the check independent of export order, but it means the
            // expected array must already be in default string order.
            Assert.Equal(new[] { InstrumentFactory.UnlocalizedInstrumentName, UnifiedTaskDocumentType.ModelIdentifier }, documents.Keys.Order());
            var unified = documents[UnifiedTaskDocumentType.ModelIdentifier];
            Assert.Equal(".sfp", unified.Metadata["FileExtension"]);
            Assert.Equal("RF Signal Analyzer", Resource(unified.Metadata, "NameResourceType", "NameResourceKey"));
            // Only checks that the file-name resource resolves, because GetString gives null for a
            // missing key.
            Assert.NotNull(Resource(unified.Metadata, "FileNameResourceType", "FileNameResourceKey"));

            // The unified document opens the soft front panel registered under the instrument's name.
            var panel = (BaseSoftFrontPanel)Assert.Single(container.GetExportedValues<ISoftFrontPanel>());
            Assert.Equal(InstrumentFactory.UnlocalizedInstrumentName, panel.InstrumentName);
            // DefaultSoftFrontPanel is a non-public instance property, so it is read by
            // reflection. If it is renamed, GetProperty returns null and the next line throws.
            var defaultPanel = typeof(UnifiedTaskDocumentType).GetProperty("DefaultSoftFrontPanel", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.Equal(panel.InstrumentName, defaultPanel.GetValue(unified.Value));
        }

        [Fact]
        public void EnvoyServiceFactoriesBindToTheExportedDocumentTypes()
        {
            using var container = ComposePlugin();
            var documentTypes = container.GetExports<object, IDictionary<string, object>>("DocumentType")
                .Select(export => (string)export.Metadata["ModelDefinitionType"]).ToList();
            var factories = container.GetExports<object, IDictionary<string, object>>("EnvoyServiceFactory")
                .Select(export => export.Metadata).ToList();

            // Every envoy service factory must name a document type that was actually exported, so
            // a factory bound to an unknown model fails here.
            Assert.All(factories, factory => Assert.Contains((string)factory["ModelDefinitionType"], documentTypes));
            foreach (var documentType in documentTypes)
            {
                var bound = factories.Where(factory => (string)factory["ModelDefinitionType"] == documentType).ToList();
                // Each document type needs exactly one IInitializeEnvoy factory and exactly one
                // IProjectItemInfo factory.
                Assert.Single(bound, factory => (Type)factory["ServiceType"] == typeof(IInitializeEnvoy));
                var projectItem = Assert.Single(bound, factory => (Type)factory["ServiceType"] == typeof(IProjectItemInfo));
                // The InterfaceType metadata is a Type array, and it must hold only the
                // context-menu interface.
                Assert.Equal(new[] { typeof(IProjectItemProvideContextMenuItems) }, (Type[])projectItem["InterfaceType"]);
            }

            // Only one referenced-file service exists across all factories, and it binds to the
            // instrument's document type, not to the unified one.
            var referencedFiles = Assert.Single(factories, factory => (Type)factory["ServiceType"] == typeof(IReferencedFileService));
            Assert.Equal(InstrumentFactory.UnlocalizedInstrumentName, referencedFiles["ModelDefinitionType"]);
        }
    }
}
