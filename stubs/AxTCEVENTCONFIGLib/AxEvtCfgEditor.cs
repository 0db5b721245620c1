// Replacement for the tree control of the event configuration library (AxTCEVENTCONFIGLib),
// written for this program: a Windows Forms control that shows a configuration as a tree, follows
// its changes, reports the selection and copies and pastes sources, events and doc links.

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TCEVENTCONFIGLib;

namespace AxTCEVENTCONFIGLib
{
    /// <summary>
    /// Handler of the SelChanged event of the tree control.
    /// </summary>
    public delegate void _IEvtEditorEvents_SelChangedEventHandler(object sender, _IEvtEditorEvents_SelChangedEvent e);

    /// <summary>
    /// The new selection of the tree control. newItem is the source for source, name and event
    /// list nodes, the event for event, message list, message and doc link list nodes, the doc link
    /// for doc link and URL nodes, and null for the root. langId is the language of name, message
    /// and URL nodes, else 0.
    /// </summary>
    public class _IEvtEditorEvents_SelChangedEvent
    {
        public object newItem;
        public EVTCFGEDITOR_ITEMTYPES newType;
        public int langId;

        public _IEvtEditorEvents_SelChangedEvent(object newItem, EVTCFGEDITOR_ITEMTYPES newType, int langId)
        {
            this.newItem = newItem;
            this.newType = newType;
            this.langId = langId;
        }
    }

    /// <summary>
    /// What a node of the tree stands for; every node has one as its Tag. Item is the object that
    /// SelChanged reports for the node, so item, type and language tell the nodes apart.
    /// </summary>
    public sealed class EvtCfgEditorNode
    {
        public readonly object Item;
        public readonly EVTCFGEDITOR_ITEMTYPES Type;
        public readonly int LangId;

        public EvtCfgEditorNode(object item, EVTCFGEDITOR_ITEMTYPES type, int langId)
        {
            Item = item;
            Type = type;
            LangId = langId;
        }

        public override bool Equals(object obj)
        {
            EvtCfgEditorNode other = obj as EvtCfgEditorNode;
            return other != null && ReferenceEquals(Item, other.Item) && Type == other.Type && LangId == other.LangId;
        }

        public override int GetHashCode()
        {
            int itemHash = Item == null ? 0 : RuntimeHelpers.GetHashCode(Item);
            return itemHash ^ ((int)Type << 24) ^ LangId;
        }
    }

    /// <summary>
    /// The configuration tree: All > sources > names and the event list > events > message list
    /// > messages, and doc link list > doc links > URLs.
    /// </summary>
    public class AxEvtCfgEditor : UserControl, ISupportInitialize
    {
        private readonly TreeView tree;
        private readonly EvtConfiguration configuration;
        private readonly Dictionary<EvtCfgEditorNode, TreeNode> nodes = new Dictionary<EvtCfgEditorNode, TreeNode>();
        // The nodes the user (or SelectItem) expanded, kept across rebuilds. The root starts
        // expanded.
        private readonly HashSet<EvtCfgEditorNode> expandedNodes = new HashSet<EvtCfgEditorNode>();

        // The tree no longer matches the configuration.
        private bool dirty;
        private int redraw = 1;
        private bool rebuildPosted;
        // Above 0 while the control selects nodes itself; AfterSelect then raises nothing.
        private int quiet;
        // True while the tree is built anew; its expansions are not the user's.
        private bool rebuilding;
        // Above 0 while SelChanged handlers run; changes made there are drawn afterwards.
        private int raising;
        // The action of the selection under way, as BeforeSelect told it.
        private TreeViewAction selectAction = TreeViewAction.Unknown;
        // A detached copy of the copied source, event or doc link.
        private object clipboard;

        /// <summary>
        /// Raised after the user selects a node and after every SelectItem call.
        /// </summary>
        public event _IEvtEditorEvents_SelChangedEventHandler SelChanged;

        public AxEvtCfgEditor()
        {
            tree = new TreeView();
            tree.Dock = DockStyle.Fill;
            tree.HideSelection = false;
            tree.BeforeSelect += new TreeViewCancelEventHandler(tree_BeforeSelect);
            tree.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);
            tree.AfterExpand += new TreeViewEventHandler(tree_AfterExpand);
            tree.AfterCollapse += new TreeViewEventHandler(tree_AfterCollapse);
            Controls.Add(tree);

            configuration = new EvtConfigurationClass();
            configuration.Changed += new EventHandler(configuration_Changed);
            expandedNodes.Add(new EvtCfgEditorNode(null, EVTCFGEDITOR_ITEMTYPES.ITEM_ALL, 0));
            Rebuild();
        }

        /// <summary>
        /// The state of the original ActiveX control. Accepted and ignored.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// The configuration the tree shows.
        /// </summary>
        public EvtConfiguration GetConfiguration()
        {
            return configuration;
        }

        /// <summary>
        /// 1 draws the tree, 0 holds it still. Going back to 1 draws what changed meanwhile.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Redraw
        {
            get { return redraw; }
            set
            {
                redraw = value != 0 ? 1 : 0;
                if (redraw != 0)
                    EnsureCurrent();
            }
        }

        /// <summary>
        /// Selects the node of a source, an event or a doc link of the configuration.
        /// </summary>
        public void SelectItem(object item)
        {
            if (item is EvtCfgSource)
                SelectItem(item, EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE, 0);
            else if (item is EvtCfgEvent)
                SelectItem(item, EVTCFGEDITOR_ITEMTYPES.ITEM_EVENT, 0);
            else if (item is EvtCfgDocLink)
                SelectItem(item, EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK, 0);
            else
                throw new ArgumentException("Only a source, an event or a doc link can be selected.", "item");
        }

        /// <summary>
        /// Selects the node of the type that belongs to the item: for a source, event or list node
        /// the item may also be something below it (an event selects its source's event list). The
        /// language picks the name, message or URL node. Throws ArgumentException when there is no
        /// such node in the shown configuration.
        /// </summary>
        public void SelectItem(object item, EVTCFGEDITOR_ITEMTYPES type, int langId)
        {
            EnsureCurrent();
            if (type == EVTCFGEDITOR_ITEMTYPES.ITEM_NONE)
            {
                quiet++;
                try
                {
                    tree.SelectedNode = null;
                }
                finally
                {
                    quiet--;
                }
                RaiseSelChanged(new EvtCfgEditorNode(null, EVTCFGEDITOR_ITEMTYPES.ITEM_NONE, 0));
                return;
            }

            EvtCfgEditorNode key = KeyFor(item, type, langId);
            TreeNode node;
            if (!nodes.TryGetValue(key, out node))
                throw new ArgumentException("The item is not in the configuration shown.", "item");
            quiet++;
            try
            {
                tree.SelectedNode = node;
                node.EnsureVisible();
            }
            finally
            {
                quiet--;
            }
            RaiseSelChanged(key);
        }

        /// <summary>
        /// 1 when a source, an event or a doc link (or a node below one) is selected.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CanCopy
        {
            get
            {
                EnsureCurrent();
                return SelectedObject() != null ? 1 : 0;
            }
        }

        /// <summary>
        /// 1 when something was copied and the selection has a place for it: anywhere for a source,
        /// a node with a source for an event, a node with an event for a doc link.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CanPaste
        {
            get
            {
                EnsureCurrent();
                if (clipboard is EvtCfgSource)
                    return 1;
                if (clipboard is EvtCfgEvent)
                    return SourceOf(SelectedObject()) != null ? 1 : 0;
                if (clipboard is EvtCfgDocLink)
                    return EventOf(SelectedObject()) != null ? 1 : 0;
                return 0;
            }
        }

        /// <summary>
        /// Remembers a copy of the selected source, event or doc link.
        /// </summary>
        public void Copy()
        {
            EnsureCurrent();
            object selected = SelectedObject();
            EvtCfgSource src = selected as EvtCfgSource;
            EvtCfgEvent evt = selected as EvtCfgEvent;
            EvtCfgDocLink link = selected as EvtCfgDocLink;
            if (src != null)
                clipboard = src.CopyTo(EvtCfgCopyMode.Deep);
            else if (evt != null)
                clipboard = evt.CopyTo(EvtCfgCopyMode.Deep);
            else if (link != null)
                clipboard = link.CopyTo();
        }

        /// <summary>
        /// Adds a fresh copy of what was copied: a source to the configuration with the next free
        /// source id, an event to the selected source with its next free event id, a doc link to
        /// the selected event under a free name. The new item is then selected.
        /// </summary>
        public void Paste()
        {
            EnsureCurrent();
            object selected = SelectedObject();
            object pasted = null;
            if (clipboard is EvtCfgSource)
            {
                EvtCfgSource src = ((EvtCfgSource)clipboard).CopyTo(EvtCfgCopyMode.Deep);
                src.Id = configuration.NextFreeSourceId;
                configuration.AddSource(src);
                pasted = src;
            }
            else if (clipboard is EvtCfgEvent)
            {
                EvtCfgSource target = SourceOf(selected);
                if (target == null)
                    return;
                EvtCfgEvent evt = ((EvtCfgEvent)clipboard).CopyTo(EvtCfgCopyMode.Deep);
                evt.Id = target.NextFreeEventId;
                target.AddEvent(evt);
                pasted = evt;
            }
            else if (clipboard is EvtCfgDocLink)
            {
                EvtCfgEvent target = EventOf(selected);
                if (target == null)
                    return;
                EvtCfgDocLink link = ((EvtCfgDocLink)clipboard).CopyTo();
                link.Name = FreeLinkName(target, link.Name);
                target.AddDocLink(link);
                pasted = link;
            }
            if (pasted != null)
                SelectItem(pasted);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (redraw != 0)
                EnsureCurrent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                configuration.Changed -= new EventHandler(configuration_Changed);
            base.Dispose(disposing);
        }

        #region following the configuration

        /// <summary>
        /// The tree is drawn anew from the message loop, once for any number of changes made in
        /// between (a merge makes many). Every member that needs the nodes draws them first if
        /// they are out of date, and a control without a window draws them when it gets one.
        /// </summary>
        private void configuration_Changed(object sender, EventArgs e)
        {
            dirty = true;
            if (redraw != 0)
                PostRebuild();
        }

        private void PostRebuild()
        {
            if (rebuildPosted || !IsHandleCreated || IsDisposed)
                return;
            rebuildPosted = true;
            BeginInvoke(new MethodInvoker(delegate()
            {
                rebuildPosted = false;
                if (IsDisposed)
                    return;
                // Not while SelChanged handlers run (they may show a dialog from within the tree's
                // own selection event); RaiseSelChanged asks again when they are done.
                if (redraw != 0 && raising == 0)
                    EnsureCurrent();
            }));
        }

        private void EnsureCurrent()
        {
            if (dirty)
                Rebuild();
        }

        /// <summary>
        /// Builds the tree anew from the configuration, keeping the expanded nodes and the selected
        /// node (or the nearest node above it) that still exist. SelChanged is raised only when the
        /// selection moved to a node above, as a tree view reports the loss of its selected node.
        /// </summary>
        private void Rebuild()
        {
            List<EvtCfgEditorNode> selectedPath = new List<EvtCfgEditorNode>();
            EvtCfgEditorNode moved = null;
            for (TreeNode n = tree.SelectedNode; n != null; n = n.Parent)
                selectedPath.Add((EvtCfgEditorNode)n.Tag);

            dirty = false;
            quiet++;
            rebuilding = true;
            tree.BeginUpdate();
            try
            {
                tree.SelectedNode = null;
                tree.Nodes.Clear();
                nodes.Clear();
                TreeNode root = AddNode(tree.Nodes, "All", null, EVTCFGEDITOR_ITEMTYPES.ITEM_ALL, 0);
                foreach (EvtCfgSource src in configuration.EnumSources())
                    AddSource(root, src);

                // Nodes of items that are gone are forgotten.
                expandedNodes.RemoveWhere(delegate(EvtCfgEditorNode key) { return !nodes.ContainsKey(key); });
                foreach (EvtCfgEditorNode key in expandedNodes)
                    nodes[key].Expand();
                foreach (EvtCfgEditorNode key in selectedPath)
                {
                    TreeNode node;
                    if (nodes.TryGetValue(key, out node))
                    {
                        tree.SelectedNode = node;
                        if (key != selectedPath[0])
                            moved = key;
                        break;
                    }
                }
            }
            finally
            {
                tree.EndUpdate();
                rebuilding = false;
                quiet--;
            }
            if (moved != null)
                RaiseSelChanged(moved);
        }

        private void tree_AfterExpand(object sender, TreeViewEventArgs e)
        {
            if (!rebuilding && e.Node != null)
                expandedNodes.Add((EvtCfgEditorNode)e.Node.Tag);
        }

        private void tree_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            if (!rebuilding && e.Node != null)
                expandedNodes.Remove((EvtCfgEditorNode)e.Node.Tag);
        }

        private void AddSource(TreeNode parent, EvtCfgSource src)
        {
            string name = src.GetDefaultName();
            TreeNode srcNode = AddNode(parent.Nodes, name != null ? src.Id + " - " + name : src.Id.ToString(), src, EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE, 0);
            foreach (KeyValuePair<int, string> kv in src.Names)
                AddNode(srcNode.Nodes, kv.Key + ": " + kv.Value, src, EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE_NAME, kv.Key);
            TreeNode eventList = AddNode(srcNode.Nodes, "Events", src, EVTCFGEDITOR_ITEMTYPES.ITEM_EVENT_LIST, 0);
            foreach (EvtCfgEvent evt in src.EnumEvents())
                AddEvent(eventList, evt);
        }

        private void AddEvent(TreeNode parent, EvtCfgEvent evt)
        {
            string message = evt.GetDefaultMessage();
            TreeNode evtNode = AddNode(parent.Nodes, message != null ? evt.Id + " - " + message : evt.Id.ToString(), evt, EVTCFGEDITOR_ITEMTYPES.ITEM_EVENT, 0);
            TreeNode msgList = AddNode(evtNode.Nodes, "Messages", evt, EVTCFGEDITOR_ITEMTYPES.ITEM_MSG_LIST, 0);
            foreach (KeyValuePair<int, string> kv in evt.Messages)
                AddNode(msgList.Nodes, kv.Key + ": " + kv.Value, evt, EVTCFGEDITOR_ITEMTYPES.ITEM_MSG, kv.Key);
            TreeNode linkList = AddNode(evtNode.Nodes, "Doc links", evt, EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK_LIST, 0);
            foreach (EvtCfgDocLink link in evt.EnumDocLinks())
            {
                TreeNode linkNode = AddNode(linkList.Nodes, link.Name, link, EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK, 0);
                foreach (KeyValuePair<int, string> kv in link.Urls)
                    AddNode(linkNode.Nodes, kv.Key + ": " + kv.Value, link, EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK_URL, kv.Key);
            }
        }

        private TreeNode AddNode(TreeNodeCollection parent, string text, object item, EVTCFGEDITOR_ITEMTYPES type, int langId)
        {
            EvtCfgEditorNode key = new EvtCfgEditorNode(item, type, langId);
            // A node shows one line; line breaks in names and messages become spaces.
            TreeNode node = new TreeNode(text.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' '));
            node.Tag = key;
            parent.Add(node);
            nodes[key] = node;
            return node;
        }

        #endregion

        #region selection

        private void tree_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            selectAction = e.Action;
        }

        /// <summary>
        /// Reports a selection the user made with the mouse or the keyboard. Selections the control
        /// makes itself are reported by SelectItem, or by Rebuild when the selected node is gone,
        /// and one the tree view makes on its own (Action Unknown) is not reported. Mono reports
        /// the action in BeforeSelect only, so that one is used when AfterSelect has none.
        /// </summary>
        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeViewAction action = e.Action != TreeViewAction.Unknown ? e.Action : selectAction;
            selectAction = TreeViewAction.Unknown;
            if (quiet > 0 || e.Node == null || action == TreeViewAction.Unknown)
                return;
            RaiseSelChanged((EvtCfgEditorNode)e.Node.Tag);
        }

        private void RaiseSelChanged(EvtCfgEditorNode key)
        {
            // A selection made in the tree leaves the focus in the tree, whatever the handlers
            // show meanwhile.
            bool focused = tree.Focused;
            raising++;
            try
            {
                _IEvtEditorEvents_SelChangedEventHandler handler = SelChanged;
                if (handler != null)
                    handler(this, new _IEvtEditorEvents_SelChangedEvent(key.Item, key.Type, key.LangId));
            }
            finally
            {
                raising--;
            }
            if (focused && !tree.Focused)
                tree.Focus();
            if (raising == 0 && dirty && redraw != 0)
                PostRebuild();
        }

        /// <summary>
        /// The node key for SelectItem. The item must be of the kind the type needs, or lie below
        /// it.
        /// </summary>
        private static EvtCfgEditorNode KeyFor(object item, EVTCFGEDITOR_ITEMTYPES type, int langId)
        {
            object owner;
            switch (type)
            {
                case EVTCFGEDITOR_ITEMTYPES.ITEM_ALL:
                    return new EvtCfgEditorNode(null, type, 0);
                case EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE:
                case EVTCFGEDITOR_ITEMTYPES.ITEM_EVENT_LIST:
                    owner = SourceOf(item);
                    break;
                case EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE_NAME:
                    owner = SourceOf(item);
                    if (owner != null)
                        return new EvtCfgEditorNode(owner, type, langId);
                    break;
                case EVTCFGEDITOR_ITEMTYPES.ITEM_EVENT:
                case EVTCFGEDITOR_ITEMTYPES.ITEM_MSG_LIST:
                case EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK_LIST:
                    owner = EventOf(item);
                    break;
                case EVTCFGEDITOR_ITEMTYPES.ITEM_MSG:
                    owner = EventOf(item);
                    if (owner != null)
                        return new EvtCfgEditorNode(owner, type, langId);
                    break;
                case EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK:
                    owner = item as EvtCfgDocLink;
                    break;
                case EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK_URL:
                    owner = item as EvtCfgDocLink;
                    if (owner != null)
                        return new EvtCfgEditorNode(owner, type, langId);
                    break;
                default:
                    throw new ArgumentException("Unknown item type " + type + ".", "type");
            }
            if (owner == null)
                throw new ArgumentException("The item does not fit the item type " + type + ".", "item");
            return new EvtCfgEditorNode(owner, type, 0);
        }

        /// <summary>
        /// The item of the selected node as SelChanged reports it, null for the root or no
        /// selection.
        /// </summary>
        private object SelectedObject()
        {
            TreeNode node = tree.SelectedNode;
            return node != null ? ((EvtCfgEditorNode)node.Tag).Item : null;
        }

        private static EvtCfgSource SourceOf(object item)
        {
            if (item is EvtCfgSource)
                return (EvtCfgSource)item;
            EvtCfgEvent evt = EventOf(item);
            return evt != null ? evt.Parent as EvtCfgSource : null;
        }

        private static EvtCfgEvent EventOf(object item)
        {
            if (item is EvtCfgEvent)
                return (EvtCfgEvent)item;
            EvtCfgDocLink link = item as EvtCfgDocLink;
            return link != null ? link.Parent as EvtCfgEvent : null;
        }

        /// <summary>
        /// The name if the event has no link of it, else the name followed by " (2)", " (3)" ...
        /// </summary>
        private static string FreeLinkName(EvtCfgEvent evt, string name)
        {
            string candidate = name;
            for (int i = 2; HasLink(evt, candidate); i++)
                candidate = name + " (" + i + ")";
            return candidate;
        }

        private static bool HasLink(EvtCfgEvent evt, string name)
        {
            foreach (EvtCfgDocLink link in evt.EnumDocLinks())
            {
                if (link.Name == name)
                    return true;
            }
            return false;
        }

        #endregion
    }
}
