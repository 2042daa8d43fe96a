// Stand-in for the LoopScrollRect add-on (with the game's RefreshCell/GetCellTransform edits): every cell of the list is shown;
// cells are instances of prefabSource.prefabName (a Resources prefab) parented to content and bound with SendMessage("ScrollCellIndex", index).
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    [Serializable]
    public class LoopScrollPrefabSource
    {
        public string prefabName;
    }

    public class LoopScrollRect : ScrollRect
    {
        public LoopScrollPrefabSource prefabSource = new LoopScrollPrefabSource();
        public int totalCount;
        private readonly List<Transform> cells = new List<Transform>();

        private Transform Parent { get { return content != null ? (Transform)content : transform; } }

        // Removes every cell; the list is empty until totalCount is set and the cells refreshed.
        public void ClearCells()
        {
            foreach (Transform cell in cells) if (cell != null) Destroy(cell.gameObject);
            cells.Clear();
            totalCount = 0;
        }

        // Makes one cell per index in [0, totalCount) and binds each to its index again.
        public void RefreshCells()
        {
            cells.RemoveAll(c => c == null);
            while (cells.Count > Math.Max(0, totalCount)) { Destroy(cells[cells.Count - 1].gameObject); cells.RemoveAt(cells.Count - 1); }
            while (cells.Count < totalCount)
            {
                GameObject prefab = Resources.Load(prefabSource.prefabName) as GameObject;
                if (prefab == null) { Debug.LogError("LoopScrollRect: no prefab " + prefabSource.prefabName); break; }
                GameObject go = Instantiate(prefab);
                go.transform.SetParent(Parent, false);
                cells.Add(go.transform);
            }
            for (int i = 0; i < cells.Count; i++) RefreshCell(i);
        }

        public void RefreshCell(int index)
        {
            Transform cell = GetCellTransform(index);
            if (cell != null) cell.gameObject.SendMessage("ScrollCellIndex", index, SendMessageOptions.RequireReceiver);
        }

        // The cell showing that index, or null when there is none.
        public Transform GetCellTransform(int index)
        {
            return index >= 0 && index < cells.Count && cells[index] != null ? cells[index] : null;
        }
    }
}
