/*
 * Hosts application views either as MDI children of a parent Form or as borderless forms docked
 * inside the pages of a TabControl, as ViewerFormType selects. showView can reuse an open view
 * whose Tag is the same object reference; _getExistingWindowByTag finds it by scanning the
 * container's MdiChildren or TabPages. The close methods close a view, or the edit form reached
 * through a tab's IPTS_ControlledObject tag, and then select the last remaining child.
 * ViewerFormType must match the container's actual type, because every branch casts ViewContainer
 * to Form or TabControl.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace MIROLIX.Controls
{
    /// <summary>
    /// Chooses how MIROLIX_ViewMgr hosts views, but its switches have branches only for MDIChild
    /// and Tabs, so with MDI set, showing, refreshing and closing take no hosting action.
    /// </summary>
    public enum eMIROLIX_ViewerFormType
    {
      MDI
      , MDIChild
      , Tabs
    }

    /// <summary>
    /// MIROLIX_ViewMgr only stores this value through NavigateViewsWith; none of its methods read
    /// it.
    /// </summary>
    public enum eMIROLIX_NavigateWith
    {
      Window_Buttons_Close
      , VisObjectTreeView
    }


    public class MIROLIX_ViewMgr
    {

        protected   Control               m_pViewContainer;
        protected   eMIROLIX_ViewerFormType   m_eViewFormsAs;
        protected   eMIROLIX_NavigateWith     m_eNavigateWith;
        protected   bool                  m_bEnableMultipleViewsOfSameObject;
        protected   bool                  m_bEnableSelfContainedProjectViews;
        /// <summary>
        /// Starts true, while the other flags start false, so by default showView reuses an
        /// existing view of the same object instead of opening a second one.
        /// </summary>
        protected   bool                  m_bEnableSingleClickViewOpen   = true;

        public MIROLIX_ViewMgr(System.Windows.Forms.Control pParentControl) 
        {
          ViewContainer = pParentControl;
        }


        public Control ViewContainer
        {
            get { return m_pViewContainer; }
            set 
            {
                if(value != m_pViewContainer)
                    m_pViewContainer = value;
            }
        }


        public eMIROLIX_ViewerFormType ViewerFormType
        {
          get { return m_eViewFormsAs; }
          set
          {
            if(value != m_eViewFormsAs)
              m_eViewFormsAs = value;
          }
        }

        public eMIROLIX_NavigateWith NavigateViewsWith
        {
          get { return m_eNavigateWith; }
          set
          {
            if(value != m_eNavigateWith)
              m_eNavigateWith = value;
          }
        }

        public bool EnableMultipleViewsOfSameObject
        {
          get { return m_bEnableMultipleViewsOfSameObject; }
          set
          {
            if(value != m_bEnableMultipleViewsOfSameObject)
              m_bEnableMultipleViewsOfSameObject = value;
          }
        }

        public bool EnableSingleClickViewOpen
        {
          get { return m_bEnableSingleClickViewOpen; }
          set
          {
            if(value != m_bEnableSingleClickViewOpen)
              m_bEnableSingleClickViewOpen = value;
          }
        }
      
        /// <summary>
        /// Returns the Form or TabPage that already has pTag as its Tag, or null; a null pTag
        /// matches the first child whose Tag is null.
        /// </summary>
        public object getExistingViewByTag(object pTag)
        {
          return _getExistingWindowByTag(pTag);
        }

        public void showView(Control pViewToShowAsControl, bool bSetAsSelected)
        {
          if(pViewToShowAsControl == null)
            return;

          object pExisting;
          TabControl pTabs;
          TabPage pTab;

          // Duplicate check: the new view's Tag is looked up among the open children, and if found
          // the existing one is focused instead. In MDIChild mode the match is a Form from
          // MdiChildren; in Tabs mode it is a TabPage, so the tab is selected.
          if(!this.EnableMultipleViewsOfSameObject)
          {
            pExisting = this._getExistingWindowByTag(pViewToShowAsControl.Tag);
            if(pExisting != null)
            {
              switch(this.ViewerFormType)
              {
                case eMIROLIX_ViewerFormType.MDIChild:
                  ((Form)pExisting).Select();
                  break;

                case eMIROLIX_ViewerFormType.Tabs:
                  ((TabControl)this.ViewContainer).SelectedTab = (TabPage)pExisting;
                  break;
              }
              // Returns without showing the passed view, which stays unhosted; this also happens
              // in MDI mode when a match exists.
              return;
            }
          }

          switch(ViewerFormType)
          {
            case eMIROLIX_ViewerFormType.MDIChild:
              ((Form)pViewToShowAsControl).FormBorderStyle = FormBorderStyle.Sizable;
              ((Form)pViewToShowAsControl).MdiParent = (Form)this.ViewContainer;
              ((Form)pViewToShowAsControl).WindowState = FormWindowState.Normal;
              ((Form)pViewToShowAsControl).MaximizeBox = true;
              ((Form)pViewToShowAsControl).MinimizeBox = true;
              ((Form)pViewToShowAsControl).ControlBox = true;
              ((Form)pViewToShowAsControl).Show();
              break;

            // A Form can be added as a child control only after TopLevel is set to false, because
            // Windows Forms raises an exception for a top-level form; the form is then made
            // borderless and set to fill the page.
            case    eMIROLIX_ViewerFormType.Tabs:
              ((Form)pViewToShowAsControl).TopLevel = false;
              ((Form)pViewToShowAsControl).Hide();
              ((Form)pViewToShowAsControl).FormBorderStyle = FormBorderStyle.None;
              ((Form)pViewToShowAsControl).MinimizeBox = false;
              ((Form)pViewToShowAsControl).MaximizeBox = false;
              ((Form)pViewToShowAsControl).ControlBox = false;
              ((Form)pViewToShowAsControl).Dock = DockStyle.Fill;
              pTabs = (TabControl)this.ViewContainer;
              pTab = new TabPage(((Form)pViewToShowAsControl).Text);
              pTab.Controls.Add((Form)pViewToShowAsControl);
              // Copying the form's Tag onto the page lets later duplicate checks match, because in
              // Tabs mode _getExistingWindowByTag compares TabPage tags, not form tags.
              pTab.Tag = ((Form)pViewToShowAsControl).Tag;
              try
              {
                pTabs.TabPages.Add(pTab);
              }
              catch
              {
                MessageBox.Show("This is currently not selectable as a View with the current settings");
              }
              ((Form)pViewToShowAsControl).Parent.Controls.SetChildIndex((Form)pViewToShowAsControl, 0);
              ((Form)pViewToShowAsControl).Visible = true;
              ((Form)pViewToShowAsControl).Show();
              if(bSetAsSelected)
                pTabs.SelectedTab = pTab;
              break;
          }
        }

        public void showView(Control pViewToShowAsControl)
        {
          showView(pViewToShowAsControl, true);
        }

        public void refreshView(Control pViewToRefreshAsControl, bool bSetAsSelected)
        {
          if(pViewToRefreshAsControl == null)
            return;

          switch(ViewerFormType)
          {
            case eMIROLIX_ViewerFormType.MDIChild:
                ((Form)pViewToRefreshAsControl).FormBorderStyle = FormBorderStyle.Sizable;
                ((Form)pViewToRefreshAsControl).MdiParent = (Form)this.ViewContainer;
                ((Form)pViewToRefreshAsControl).WindowState = FormWindowState.Normal;
                ((Form)pViewToRefreshAsControl).MaximizeBox = true;
                ((Form)pViewToRefreshAsControl).MinimizeBox = true;
                ((Form)pViewToRefreshAsControl).ControlBox = true;
                ((Form)pViewToRefreshAsControl).Show();
                break;

              case eMIROLIX_ViewerFormType.Tabs:
                // Uses whichever tab is currently selected, not the tab that held the view, so the
                // view is moved into the selected page and that page's Tag is overwritten with the
                // view's Tag.
                TabPage pTab = ((TabControl)this.ViewContainer).SelectedTab;
                pTab.Controls.Remove((Control)(Form)pViewToRefreshAsControl);
                ((Form)pViewToRefreshAsControl).TopLevel        = false;
                ((Form)pViewToRefreshAsControl).Hide();
                ((Form)pViewToRefreshAsControl).FormBorderStyle = FormBorderStyle.None;
                ((Form)pViewToRefreshAsControl).MinimizeBox     = false;
                ((Form)pViewToRefreshAsControl).MaximizeBox     = false;
                ((Form)pViewToRefreshAsControl).ControlBox      = false;
                ((Form)pViewToRefreshAsControl).WindowState     = FormWindowState.Maximized;
                ((Form)pViewToRefreshAsControl).Dock            = DockStyle.Fill;
            
                pTab.Controls.Add((Form)pViewToRefreshAsControl);
                pTab.Tag = ((Form)pViewToRefreshAsControl).Tag;
                ((Form)pViewToRefreshAsControl).Parent.Controls.SetChildIndex((Form)pViewToRefreshAsControl, 0);
                ((Form)pViewToRefreshAsControl).Visible = true;
                ((Form)pViewToRefreshAsControl).Show();
                ((Form)pViewToRefreshAsControl).Refresh();
                break;
          }
        }

        /// <summary>
        /// Closes the active MDI child or the selected tab, then moves the selection to the last
        /// remaining child.
        /// </summary>
        public void closeSelectedView()
        {
          Form pView      = null;
          int  iNextIndex = -1;

          switch(ViewerFormType)
          {
            case eMIROLIX_ViewerFormType.MDIChild:
              pView = ((Form)this.ViewContainer).ActiveMdiChild;
              if(pView != null)
              {
                  pView.Close();
                  // The index is read after Close, so it counts the remaining children; for
                  // example, if three remain, the index is 2 and the last child is selected, and
                  // if none remain it is -1 and the selection step is skipped.
                  iNextIndex = (pView.MdiParent.MdiChildren.Length-1);
              }
              if(iNextIndex >= 0)
                  ((Form)this.ViewContainer).MdiChildren[iNextIndex].Select();
              break;

            case eMIROLIX_ViewerFormType.Tabs:
              try
              {
                // Any exception here, such as when there is no selected tab, is reported with a
                // message box. Execution then goes on, so the selected tab is still removed even
                // if no edit form was found.
                if(((TabControl)this.ViewContainer).SelectedTab.Tag is IPTS_ControlledObject)
                  pView = ((IPTS_ControlledObject)((TabControl)this.ViewContainer).SelectedTab.Tag).IController.IEditForm;
              }
              catch
              {
                MessageBox.Show("Error closing this view!");
              }
              if(pView != null)
                pView.Close();
              if(((TabControl)this.ViewContainer).SelectedTab != null)
              {
                ((TabControl)this.ViewContainer).TabPages.Remove(((TabControl)this.ViewContainer).SelectedTab);
              }
              // For example, with two pages left the index is 1 and the last page is selected;
              // with no pages it is -1 and SelectedIndex is left unchanged.
              iNextIndex = (((TabControl)this.ViewContainer).TabPages.Count-1);
              if(iNextIndex >= 0)
                ((TabControl)this.ViewContainer).SelectedIndex = iNextIndex;
              break;
          }
        }

        /// <summary>
        /// In MDIChild mode pViewToClose must be the Form. In Tabs mode it must be the TabPage
        /// itself, which is cast for removal, and its Tag supplies the controlled object whose edit
        /// form is closed.
        /// </summary>
        public void closeView(Control pViewToClose)
        {
          if(pViewToClose == null)
            return;
          Form pView      = null;
          int  iNextIndex = -1;

          switch(ViewerFormType)
          {
            case eMIROLIX_ViewerFormType.MDIChild:
              if(pViewToClose != null)
              {
                  ((Form)pViewToClose).Close();
                  // Counted after Close, so the last remaining MDI child is selected.
                  iNextIndex = (((Form)ViewContainer).MdiChildren.Length-1);
              }
              if(iNextIndex >= 0)
                  ((Form)ViewContainer).MdiChildren[iNextIndex].Select();
              break;

            case eMIROLIX_ViewerFormType.Tabs:
              try
              {
                if(pViewToClose.Tag is IPTS_ControlledObject)
                  pView = ((IPTS_ControlledObject)pViewToClose.Tag).IController.IEditForm;
              }
              catch
              {
                MessageBox.Show("Error closing this view!");
              }
              if(pView != null)
                pView.Close();
              ((TabControl)this.ViewContainer).TabPages.Remove((TabPage)pViewToClose);
              iNextIndex = (((TabControl)this.ViewContainer).TabPages.Count-1);
              if(iNextIndex >= 0)
                ((TabControl)this.ViewContainer).SelectedIndex = iNextIndex;
              break;
          }
        }

        public void closeAllViews()
        {
          switch(ViewerFormType)
          {
            case eMIROLIX_ViewerFormType.MDIChild:
              // MdiChildren returns an array, so closing children inside the loop does not change
              // the sequence being enumerated.
              foreach(Form pMdiChild in ((Form)this.ViewContainer).MdiChildren)
              {
                pMdiChild.Close();
              }
              break;

            case    eMIROLIX_ViewerFormType.Tabs:
              // A copy of the pages is enumerated, as removing pages from the live TabPages
              // collection would skip some; each page is disposed with the form it hosts.
              foreach(TabPage pTab in new System.Collections.ArrayList(((TabControl)this.ViewContainer).TabPages))
              {
                ((TabControl)this.ViewContainer).TabPages.Remove(pTab);
                pTab.Dispose();
              }
              break;
          }
        }

        /// <summary>
        /// Chooses by the container's runtime type rather than by ViewerFormType, and returns null
        /// if the container is neither a Form nor a TabControl.
        /// </summary>
        private System.Collections.ICollection _getChildCollectionForViewType()
        {
          System.Collections.ICollection pCollection = null;
          if(this.ViewContainer is Form)
            pCollection = ((Form)this.ViewContainer).MdiChildren;
          else if(this.ViewContainer is TabControl)
            pCollection = ((TabControl)this.ViewContainer).TabPages;
          return pCollection;
        }

        /// <summary>
        /// Checks to see if the app already has an open view of the specified
        /// object within its tag.  This prevents opening multiple views of the
        /// same object!!!!
        /// </summary>
        /// <param name="pViewTagToCheck"></param>
        /// <returns></returns>
        private Object _getExistingWindowByTag(Object pViewTagToCheck)
        {
          Object pViewToReturn = null;
          System.Collections.ICollection pCollection = _getChildCollectionForViewType();
          foreach(Object pChild in pCollection)
          {
            // A child with no Tag matches only a null lookup. Otherwise object == compares
            // references, so an equal but distinct object does not count as an existing view.
            if(((Control)pChild).Tag == null)
          {
              if(pViewTagToCheck == null)
              {
                pViewToReturn = pChild;
                break;
              }
            }
            else if(((Control)pChild).Tag == pViewTagToCheck)
            {
              pViewToReturn = pChild;
              break;
            }
          }
          return pViewToReturn;
        }

    }
}
