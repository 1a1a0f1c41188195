using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Utils
{
    /// <summary>
    /// List control on a scroll view node: one row per item, cloned from a hidden template into
    /// Viewport/Content.
    /// </summary>
    public class UIScrollControl : MonoBehaviour
    {
        private List<GameObject> rows = new List<GameObject>();

        /// <summary>
        /// Replaces the rows of an earlier call; row i sits rowSize * i below offset and is filled
        /// by fill(i, row).
        /// </summary>
        public void OpenControl(GameObject template, int count, float rowSize, UnityAction<int, GameObject> fill, float offset = 0)
        {
            foreach (GameObject row in rows)
            {
                Destroy(row);
            }
            rows.Clear();
            template.SetActive(false);

            Transform content = transform.Find("Viewport/Content");
            for (int i = 0; i < count; i++)
            {
                GameObject row = Instantiate(template, content);
                row.SetActive(true);
                row.transform.localPosition = new Vector3(0, offset - i * rowSize, 0);
                rows.Add(row);
                fill(i, row);
            }
        }
    }
}
