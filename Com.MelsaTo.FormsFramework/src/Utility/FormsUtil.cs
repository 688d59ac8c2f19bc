/*
 * Keeps one registered dock content per concrete type, keyed by the type's full name in _formsHt,
 * and shows, hides and closes contents of a DockPanel. ShowForm looks for a prior instance first
 * in that table and then among the panel's contents, checks its ShowHint, chooses between docking
 * into the panel and a plain re-show, and then registers the content. The HideForms overloads
 * first collect matching visible contents, skipping any IMainMenu, and then hide them. Every loop
 * over dockPanel.Contents casts each item to IDaltedorDockContent, so every content must implement
 * it.
 */
#region Using
using System;
using WeifenLuo.WinFormsUI.Docking;
using System.Collections;
using Com.MelsaTo.FormsFramework.Forms;
using Com.MelsaTo.FormsFramework.Base;
using System.Collections.Generic;
using System.Windows.Forms;
#endregion

namespace Com.MelsaTo.FormsFramework.Utility
{
    /// <summary>
    /// Utilityklasse für die Forms
    /// </summary>
    internal static class FormsUtil
    {
        /// <summary>
        /// Maps a type's full name to its content, so at most one content per type is kept.
        /// </summary>
        private static Hashtable _formsHt = new Hashtable();
        private static List<Control> _controlsHt = new List<Control>();

        internal static void CheckShowHint(IDaltedorDockContent content, DockState dockstate)
        {
            // This compares ShowHint, not the current DockState. A content hinted DockLeft and
            // checked against DockLeftAutoHide throws.
            if (!content.DockHandler.ShowHint.Equals(dockstate))
                throw new Exception(@"Ungültiger Wert <" + content.DockHandler.ShowHint + @"> für ShowHint. ShowHint muss <" + dockstate.ToString() + @"> sein.");
        }

        internal static void AddForm(IDaltedorDockContent content)
        {
            // Hashtable.Add throws ArgumentException when a content of the same type is already
            // registered.
            _formsHt.Add(content.GetType().FullName, content);
        }

        internal static void ShowForm(DockPanel dockPanel, IDaltedorDockContent content, DockState dockState, bool isInitializing)
        {
            if (content != null)
            {
                // Only the auto-hide states are handled. For any other state this overload does
                // nothing. Show never slides an auto-hide content out (DockPanelSuite 3.x), so
                // initializing needs nothing more.
                if (dockState == DockState.DockLeftAutoHide || dockState == DockState.DockRightAutoHide)
                {
                    ShowForm(dockPanel, content, dockState);
                }
            }
        }

        internal static void ShowForm(DockPanel dockPanel, IDaltedorDockContent content, DockState dockState)
        {
            if (content != null)
            {
                bool isDisposed = false;
                // A wrong ShowHint throws here, before anything is shown or registered.
                CheckShowHint(content, dockState);
                // The Hashtable indexer returns null for a missing key, which leads to the search
                // in the panel.
                IDaltedorDockContent fromHT = _formsHt[content.GetType().FullName] as IDaltedorDockContent;
                if (fromHT == null)
                {
                    fromHT = GetFormInDockPanel(dockPanel, content.GetType(), dockState);
                }
                if (fromHT != null)
                    if (fromHT is System.Windows.Forms.Form)
                    {
                        // Only Form instances can report disposal. Other implementations count as
                        // not disposed.
                        isDisposed = ((Form)fromHT).IsDisposed;
                    }
                //standardmäßig ohne Gruppierung
                if (fromHT == null || fromHT.DockHandler.DockState == DockState.Unknown || isDisposed)
                {
                    // Show(dockPanel) is used when no prior instance is found, the prior one is
                    // not docked (Unknown) or it is disposed. Otherwise the parameterless Show is
                    // used. In both cases the passed content is shown, not the stored one.
                    content.DockHandler.Show(dockPanel);
                }
                else
                {
                    content.DockHandler.Show();
                }
                // A disposed stored entry is dropped so the passed content can take its key below.
                if (_formsHt.ContainsKey(content.GetType().FullName) && isDisposed)
                {
                    _formsHt.Remove(content.GetType().FullName);
                }

                // If the key still holds a live earlier instance, that instance stays registered
                // and the passed content is not added.
                if (!_formsHt.ContainsKey(content.GetType().FullName))
                {
                    _formsHt.Add(content.GetType().FullName, content);
                }
            }
        }

        internal static IDaltedorDockContent GetForm(DockPanel dockPanel, Type type, DockState dockstate)
        {
            // Returns null for an unregistered type. Passing Unknown skips the ShowHint check.
            IDaltedorDockContent fromHT = _formsHt[type.FullName] as IDaltedorDockContent;
            if (fromHT != null)
                if (dockstate != DockState.Unknown)
                    CheckShowHint(fromHT, dockstate);
            return fromHT;
        }

        private static IDaltedorDockContent GetFormInDockPanel(DockPanel dockPanel, Type type, DockState dockstate)
        {
            IDaltedorDockContent retColl = null;
            if (retColl == null)                                    //formular noch nicht im HashTable vorhanden ?
            {
                // Every item in Contents must implement IDaltedorDockContent, or the foreach cast
                // throws. With Unknown, nothing is ever returned.
                foreach (IDaltedorDockContent acol in dockPanel.Contents)//im definierten DockPanel suchen, wenn noch nicht vorhanden
                {
                    if (acol.GetType() == type && dockstate != DockState.Unknown)
                    {
                        CheckShowHint(acol, dockstate);
                        retColl = acol;
                        break;
                    }
                }
            }
            return retColl;
        }

        internal static void HideForm(DockPanel dockPanel, IDaltedorDockContent content)
        {
            // Suspending layout around the hide batches the panel's layout work into a single pass
            // at ResumeLayout.
            dockPanel.SuspendLayout();
            content.DockHandler.Hide();
            dockPanel.ResumeLayout();
        }

        internal static void CloseForm(DockPanel dockPanel, IDaltedorDockContent content)
        {
            dockPanel.SuspendLayout();
            content.DockHandler.Close();
            // Removes whatever instance is registered under this content's type name.
            _formsHt.Remove(content.GetType().FullName);
            dockPanel.ResumeLayout();
        }

        internal static void HideForm(DockPanel dockPanel, Type contentType)
        {
            dockPanel.SuspendLayout();
            foreach (IDaltedorDockContent acol in dockPanel.Contents)
            {
                // This is an exact type match, so instances of subclasses are not hidden.
                if (acol.GetType().Equals(contentType))
                {
                    acol.DockHandler.Hide();
                }
            }
            dockPanel.ResumeLayout();
        }
        /// <summary>
        /// Ausblenden von Fenstern aufgrund des DockState
        /// </summary>
        /// <param name="dockPanel">MainForm</param>
        /// <param name="dockState">zu versteckende Fenster</param>
        internal static void HideForms(DockPanel dockPanel, DockState dockState)
        {
            dockPanel.SuspendLayout();
            // Matches are collected first, so every Contents entry is examined before any hide
            // call runs.
            List<IDaltedorDockContent> listReferencing = new List<IDaltedorDockContent>();
            foreach (IDaltedorDockContent content in dockPanel.Contents)
            {
                DockState dockSt = content.DockHandler.ShowHint;
                // Selection is by ShowHint, not the current DockState. Contents that are already
                // hidden and the main menu are left out.
                if (!content.DockHandler.IsHidden && dockSt.Equals(dockState) && !(content is IMainMenu))
                    listReferencing.Add(content);
            }
            foreach (IDaltedorDockContent col in listReferencing)
            {
                col.DockHandler.Hide();
            }
            // ResumeLayout(false) requests no immediate layout, unlike HideForm's ResumeLayout().
            dockPanel.ResumeLayout(false);
        }
        /// <summary>
        /// Ausblenden von Fenstern aufgrund des DockState
        /// </summary>
        /// <param name="dockPanel">MainForm</param>
        /// <param name="dockStates">zu versteckende DockStates</param>
        internal static void HideForms(DockPanel dockPanel, List<DockState> dockStates)
        {
            dockPanel.SuspendLayout();

            bool boolVisibility = false;
            List<IDaltedorDockContent> listReferencing = new List<IDaltedorDockContent>();

            foreach (IDaltedorDockContent content in dockPanel.Contents)
            {
                // Reset for each content so one match does not carry over to the next.
                boolVisibility = false;
                DockState dockSt = content.DockHandler.ShowHint;
                // True when the ShowHint appears in the list. An empty list hides nothing.
                foreach (DockState dockState in dockStates)
                {
                    if (dockSt.Equals(dockState))
                    {
                        boolVisibility = true;
                        break;
                    }
                }
                if (!content.DockHandler.IsHidden && boolVisibility && !(content is IMainMenu))
                    listReferencing.Add(content);
            }
            foreach (IDaltedorDockContent col in listReferencing)
            {
                col.DockHandler.Hide();
            }
            dockPanel.ResumeLayout(false);
        }
        /// <summary>
        /// Prüfen, ob bei definiertem DockState alle enthaltenen Fenster der DockPanels ausgeblendet sind
        /// </summary>
        /// <param name="dockPanel"></param>
        /// <param name="dockState"></param>
        /// <returns>true, falls alle Fenster bei der definierter DockState ausgeblendet sind</returns>
        internal static bool AllContentsHidden(DockPanel dockPanel, DockState dockState)
        {
            // An empty panel, or no content in the given state, returns true.
            bool blnHiddenReturn = true;
            foreach (IDaltedorDockContent content in dockPanel.Contents)
            {
                // This uses the current DockState, unlike HideForms, which use ShowHint. Unknown
                // considers every content, so one visible content anywhere returns false.
                if (content.DockHandler.DockState.Equals(dockState) || dockState.Equals(DockState.Unknown))
                {
                    if (!content.DockHandler.IsHidden)
                    {
                        blnHiddenReturn = false;
                        break;
                    }
                }
            }
            return blnHiddenReturn;
        }
    }
}
