/*
 * Represents one machine in the lobby: it textures a panel with that machine's art, passes clicks
 * to the lobby and shows lock and download states. On enable it builds its own mesh from
 * m_BasePanelMesh and squeezes the base UVs into the atlas rectangle of the sprite named
 * machineName, destroying the mesh again on disable. Create supplies the click callback and the
 * unlock requirements that Start and onClick use later. A click opens the machine only while it is
 * neither downloading nor locked; a locked machine instead shows its unlock text for 5 s and then
 * fades it out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Spine.Unity;
using Spine;


namespace MelriRia
{

    [ExecuteInEditMode]
    public class RetroLobbyMachineButton : MonoBehaviour
    {
        public string machineName;

        [SerializeField]
        tk2dSpriteCollectionData m_AtlasCollection;

        [SerializeField]
        MeshFilter m_Panel;

        [SerializeField]
        Mesh m_BasePanelMesh;

        [SerializeField]
        PandaSlotsLobbyStageDownloadLayer m_StageDownloadLayer = null;

        [SerializeField]
        GameObject m_LevelLockedStateObject = null;

        [SerializeField]
        GameObject m_LeveLockTextObject = null;
        ITextComponent m_LeveLockText;

        StageRequirements m_StageRequirements;

        // Outbound callback
        System.Action<string> m_OnClickCallback;

        AssetBundleConfiguration stageConfiguration;
        bool m_IsDownloading;
        bool m_IsLocked;

        Mesh m_PanelMesh;

        void Awake()
        {
            var tkItem = GetComponent<tk2dUIItem>();
            tkItem.OnClick += onClick;
            m_LeveLockText = m_LeveLockTextObject.GetComponent<ITextComponent>();
        }

        Mesh duplicateMesh(Mesh mesh, Mesh baseMesh)
        {
            mesh.vertices = baseMesh.vertices;
            mesh.name = baseMesh.name;
            mesh.uv = baseMesh.uv;
            mesh.uv2 = baseMesh.uv2;
            mesh.tangents = baseMesh.tangents;
            mesh.normals = baseMesh.normals;
            mesh.triangles = baseMesh.triangles;
            mesh.colors32 = baseMesh.colors32;
            return mesh;
        }

        void OnEnable()
        {
            buildMesh();
        }

        Coroutine m_PendingLevelLockShowRoutine;

        void buildMesh()
        {
            if (m_PanelMesh == null)
            {
                m_PanelMesh = new Mesh();
                // DontSave keeps the generated mesh out of saved scenes, which matters because
                // ExecuteInEditMode also runs this in the editor.
                m_PanelMesh.hideFlags = HideFlags.DontSave;
            }

            var tkStripSpriteDefinition = m_AtlasCollection.GetSpriteDefinition(machineName);
            var tl = tkStripSpriteDefinition.uvs[2];
            var tr = tkStripSpriteDefinition.uvs[3];
            // Only the bottom-left and top-right corners are used below to bound the remapped UVs.
            var bl = tkStripSpriteDefinition.uvs[0];
            var br = tkStripSpriteDefinition.uvs[1];

            this.m_PanelMesh.name = tkStripSpriteDefinition.name + "_panel_instance";
            this.m_PanelMesh.vertices = m_BasePanelMesh.vertices;
            this.m_PanelMesh.name = m_BasePanelMesh.name;
            this.m_PanelMesh.uv = m_BasePanelMesh.uv;
            this.m_PanelMesh.uv2 = m_BasePanelMesh.uv2;
            this.m_PanelMesh.tangents = m_BasePanelMesh.tangents;
            this.m_PanelMesh.normals = m_BasePanelMesh.normals;
            this.m_PanelMesh.triangles = m_BasePanelMesh.triangles;
            this.m_PanelMesh.colors32 = m_BasePanelMesh.colors32;

            Vector2[] newUvs = new Vector2[m_BasePanelMesh.uv.Length];
            for (int i = 0; i < newUvs.Length; i++)
            {
                // Maps base UVs from 0..1 into the sprite's corner range; e.g. bl (0.25, 0.5), tr
                // (0.5, 0.75) and base (0.5, 1) give (0.375, 0.75).
                newUvs[i].x = Mathf.Lerp(bl.x, tr.x, m_BasePanelMesh.uv[i].x);
                newUvs[i].y = Mathf.Lerp(bl.y, tr.y, m_BasePanelMesh.uv[i].y);
            }

            m_PanelMesh.uv = newUvs;
            m_Panel.sharedMesh = m_PanelMesh;
        }

        void onButtonPress()
        {
            if (!m_IsDownloading && !m_IsLocked)
                m_OnClickCallback(machineName);
        }

        public void Create(MachineSettings machinesettings, System.Action<string> onOpen, StageRequirements req)
        {
            // Start reads the requirements stored here, so Create has to run before Start.
            m_OnClickCallback = onOpen;
            m_StageRequirements = req;
        }

        void Start()
        {
            if (m_LeveLockText != null)
            {
                m_LeveLockText.text = "UNLOCKS AT LEVEL " + m_StageRequirements.requiredLevel;
            }
        }

        /// <summary>
        /// Update the locking state. Shows the locked stage.
        /// </summary>
        public void updateLockState(bool isLocked)
        {
            m_IsLocked = isLocked;
            // Only the locked case changes the objects; passing false clears the flag but leaves
            // the lock object as it was. The first text child is hidden, so the unlock text
            // appears only after a click.
            if (isLocked)
            {
                m_LevelLockedStateObject.SetActive(isLocked);
                m_LevelLockedStateObject.GetComponentsInChildren<ITextComponent>(true)[0].gameObject.SetActive(false);
            }
        }

        public void setButtonStatus(bool enabled)
        {
        }

        void OnDisable()
        {
            if (m_PanelMesh)
                GameObject.Destroy(m_PanelMesh);
        }

        void ShowMachineLockedPopup()
        {
        }

        void OnMachineLockedPopupClose()
        {
        }

        void onClick()
        {
            if (!m_IsDownloading && !m_IsLocked)
                m_OnClickCallback(machineName);
            else if (m_IsLocked)
            {
                // Restarting the routine gives each click a fresh 5 s display.
                if (m_PendingLevelLockShowRoutine != null)
                    StopCoroutine(m_PendingLevelLockShowRoutine);
                m_PendingLevelLockShowRoutine = StartCoroutine(ShowLevelLockRoutine());
            }
        }

        IEnumerator ShowLevelLockRoutine()
        {
            m_LevelLockedStateObject.SetActive(true);
            var text = m_LevelLockedStateObject.GetComponentsInChildren<TMPro.TextMeshPro>(true)[0];
            // Stops a fade still running from an earlier click before the text is reset to white.
            Go.killAllTweensWithTarget(text);
            text.color = Color.white;
            text.gameObject.SetActive(true);
            yield return new WaitForSeconds(5.0f);
            var fadeTween = Go.to(text, 1.0f, new GoTweenConfig().colorProp("color", Color.clear));
        }

        public void setStageDownloadProgress(float progress)
        {
            m_StageDownloadLayer.SetProgress(progress);
        }

        public void onStageDownloadCompleted(bool downloadSucceeded, string resultString)
        {
            m_StageDownloadLayer.FinishDownloadSequence();
            // Cleared whether or not the download succeeded, so clicks are accepted again either
            // way.
            m_IsDownloading = false;
        }

        public void onStageDownloadStarted()
        {
            m_IsDownloading = true;
            m_StageDownloadLayer.gameObject.SetActive(true);
            m_StageDownloadLayer.StartDownloadSequence();
        }

        public void setStageDownloadStatus(bool isDownloading)
        {
            // Only true has an effect; passing false does not end a download.
            if (isDownloading)
                onStageDownloadStarted();
        }
    }


    // Persistence wrapper
    public class RetroLobbyMachineCaraouselData : MonoBehaviour
    {
        /// <summary>
        /// Angle in degrees, written by the carousel on every rotation and read back in the
        /// carousel's Awake.
        /// </summary>
        public float rotation;
    }
}
