/*
 * Maps a process entity to the directory node it stands for and prepares that entity's detail
 * screen along the way. A DirectoryLink gets a refresher and 24 column paths, almost all starting
 * at its Target, with a few starting at its Source. Its node is then obtained from
 * ClientServices.Nodes.Resolve. A DirectoryNode gets a shorter refresher and 13 column paths
 * rooted at itself, and is returned as is. In both branches the refresher and columns are
 * registered before ClientServices.Loader.Load is called. Any other entity yields null with
 * nothing registered.
 */
using System;
using RaldaVia.Client;

using GEst.Client.ClientModules;

using RaldaVia.Entities;
using GEst.Entities;
using RaldaVia.Common;
using GEst.Entities.Collections;
using RaldaVia.Expressions;

namespace Directories
{
    internal class ClientModule : RaldaVia.Client.ClientModuleBase, ILoadableClientModule, IClientModule, IActionProviderModule
    {
        #region Entity handling
        /// <summary>
        /// The link test runs first, so an entity that is a DirectoryLink never reaches the
        /// DirectoryNode branch. A null entity fails both `as` casts and falls through to the final
        /// null return.
        /// </summary>
        private DirectoryNode ResolveNode(ProcessEntity entity)
        {
            // `as` gives null instead of throwing for any entity that is not a link, which lets
            // the method try the next type.
            DirectoryLink link = entity as DirectoryLink;
            if (link != null)
            {
                // For a link, the tab refresher follows Target then Children. The tab is therefore
                // refreshed through the target node's children, not through the link's own fields.
                ClientServices.Tabs.SetRefresher(link, new PathRefresher(new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.Children})));
                // Each AddPath call looks up the link's detail screen again and adds one path,
                // walking from the link to the value a column shows. Here that is Target, then
                // Owner, then DisplayName, three tokens.
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.Owner, PersonEntity.DisplayName}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.Owner, PersonEntity.Unit}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.Owner, PersonEntity.Function}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.Label}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.Description}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.Code}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.Status}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.CreatedBy, UserAccount.DisplayName}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.ModifiedBy, UserAccount.DisplayName}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.ValidatedBy, UserAccount.DisplayName}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.Category}));
                // The Category path at the line above adds the category itself. These three add
                // its Code, Label and Parent as separate columns.
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.Category, CategoryEntity.Code}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.Category, CategoryEntity.Label}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.Category, CategoryEntity.Parent}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.Location, LocationEntity.Name}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.Classification, ClassificationEntity.Label}));
                // These three paths start from the link's own Source rather than its Target. They
                // show the source's Name, Type and Reference.
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Source, SourceEntity.Name}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Source, SourceEntity.Type}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Source, SourceEntity.Reference}));
                // This is the longest path, with five tokens: Target, Location, Site, Address,
                // City.
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.Location, LocationEntity.Site, SiteEntity.Address, AddressEntity.City}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.Location, LocationEntity.Building}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.Location, LocationEntity.Floor}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.Location, LocationEntity.Room}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(link), new PropertyPath(new PropertyToken[]{DirectoryLink.Target, DirectoryNode.Attachments}));
                // Loading happens only after the refresher and all column paths for this link are
                // registered.
                ClientServices.Loader.Load(link, false);
                // The link object is not returned. The node comes from Nodes.Resolve(link).
                return ClientServices.Nodes.Resolve(link);
            }
            DirectoryNode node = entity as DirectoryNode;
            if (node != null)
            {
                // A plain node's refresher follows Owner then DisplayName, not a Children path as
                // in the link branch.
                ClientServices.Tabs.SetRefresher(node, new PathRefresher(new PropertyPath(new PropertyToken[]{DirectoryNode.Owner, PersonEntity.DisplayName})));
                // The node branch registers a smaller set than the link branch. It has no Label,
                // Description, Code, Status or Source columns, and Category appears only through
                // its Code.
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(node), new PropertyPath(new PropertyToken[]{DirectoryNode.Category, CategoryEntity.Code}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(node), new PropertyPath(new PropertyToken[]{DirectoryNode.Owner, PersonEntity.Unit}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(node), new PropertyPath(new PropertyToken[]{DirectoryNode.Owner, PersonEntity.Function}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(node), new PropertyPath(new PropertyToken[]{DirectoryNode.Location, LocationEntity.Name}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(node), new PropertyPath(new PropertyToken[]{DirectoryNode.Classification, ClassificationEntity.Label}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(node), new PropertyPath(new PropertyToken[]{DirectoryNode.CreatedBy, UserAccount.DisplayName}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(node), new PropertyPath(new PropertyToken[]{DirectoryNode.ModifiedBy, UserAccount.DisplayName}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(node), new PropertyPath(new PropertyToken[]{DirectoryNode.ValidatedBy, UserAccount.DisplayName}));
                // This path has four tokens because it starts at the node itself: Location, Site,
                // Address, City.
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(node), new PropertyPath(new PropertyToken[]{DirectoryNode.Location, LocationEntity.Site, SiteEntity.Address, AddressEntity.City}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(node), new PropertyPath(new PropertyToken[]{DirectoryNode.Location, LocationEntity.Building}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(node), new PropertyPath(new PropertyToken[]{DirectoryNode.Location, LocationEntity.Floor}));
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(node), new PropertyPath(new PropertyToken[]{DirectoryNode.Location, LocationEntity.Room}));
                // This single-step path uses the PropertySource constructor through a cast, unlike
                // the token arrays used elsewhere, including the link branch's Attachments path.
                ClientServices.Columns.AddPath(ClientServices.Screens.GetDetailScreen(node), new PropertyPath((PropertySource)DirectoryNode.Attachments));
                ClientServices.Loader.Load(node, false);
                // A DirectoryNode is its own resolved node, so the same instance is returned after
                // loading.
                return node;
            }
            // Callers must handle null, which is returned for a null entity or any type other than
            // DirectoryLink or DirectoryNode.
            return null;
        }
        #endregion
    }
}
