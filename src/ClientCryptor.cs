/*
 * Wraps a native cipher library through P/Invoke. CreateObj builds a native object from eight byte
 * parameters and keeps its handle in obj_id. Encrypt, Decrypt, ChangeCode and Reset pass that
 * handle along with the caller's buffer and length or value. A handle of 0 means no object exists,
 * and DestoryObj frees a live object and sets the handle back to 0. As a MonoBehaviour, it also
 * uses Update for a key-driven test.
 */
using UnityEngine;
using System.Text;
using System.Runtime.InteropServices;

public class ClientCryptor : MonoBehaviour
{
    const string DLL_LIB_NAME = "FishClientCryptorAndroid";
    [DllImport(DLL_LIB_NAME)]
    private static extern int create_obj(byte a1, byte b1, byte c1, byte fst1, byte a2, byte b2, byte c2, byte fst2);
    [DllImport(DLL_LIB_NAME)]
    private static extern void destroy_obj(int id);

    [DllImport(DLL_LIB_NAME)]
    private static extern bool ChangeCode(int id, uint dwCode);

    [DllImport(DLL_LIB_NAME)]
    private static extern bool Encrypt(int id, byte[] buf, uint len);

    [DllImport(DLL_LIB_NAME)]
    private static extern bool Decrypt(int id, byte[] buf, uint len);
    
    [DllImport(DLL_LIB_NAME)]
    private static extern bool Reset(int id);

    /// <summary>
    /// Construction parameters passed to create_obj; both groups of four go to every new object.
    /// </summary>
    byte m_a1 = 0x20, m_b1 = 0xfd, m_c1 = 0x7, m_fst1 = 0x1f;
    byte m_a2 = 0x7a, m_b2 = 0xcf, m_c2 = 0xe5, m_fst2 = 0x3f;

    /// <summary>
    /// Handle of the current native object, or 0 when there is none.
    /// </summary>
    int obj_id = 0;

    string testStr = "yetgdb";

    public void CreateObj()
    {
        // Any earlier native object is freed first, so repeated calls do not leave one behind.
        DestoryObj();
        obj_id = create_obj(m_a1, m_b1, m_c1, m_fst1, m_a2, m_b2, m_c2, m_fst2);
    }

    /// <summary>
    /// 销毁对象 
    /// </summary>
    public void DestoryObj() {
        if (obj_id != 0)
        {
            destroy_obj(obj_id);
            obj_id = 0;
        }
    }

    /// <summary>
    /// 加密数据 
    /// </summary>
    /// <param name="buf">数据数组</param>
    /// <param name="len">需要加密数据长度</param>
    /// <returns>加密是否成功</returns>
    public bool Encrypt(byte[] buf, int len)
    {
        // len is cast to uint, so a negative value wraps to a very large one.
        return Encrypt(obj_id, buf, (uint)len);
    }

    /// <summary>
    /// 解密数据
    /// </summary>
    /// <param name="buf">数据数组</param>
    /// <param name="len">需要解密数据长度</param>
    /// <returns>解密是否成功</returns>
    public bool Decrypt(byte[] buf, int len)
    {
        return Decrypt(obj_id, buf, (uint)len);
    }

    /// <summary>
    /// 修改加密/解密密钥生成的片段 
    /// </summary>
    /// <param name="dwData">修改片段的值</param>
    /// <returns>是否修改成功</returns>
    public bool ChangeCode(uint dwData)
    {
        return ChangeCode(obj_id, dwData);
    }

    /// <summary>
    /// 重置状态
    /// </summary>
    /// <returns></returns>
    public bool Reset() {
        return Reset(obj_id);
    }

    /// <summary>
    /// 组件测试方法
    /// </summary>
    void Update()
    {
        // Key C creates a fresh native object; key A then works through whatever handle C last
        // created.
        if (Input.GetKeyDown(KeyCode.C))
        {
            CreateObj();
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            byte[] buf = System.Text.Encoding.UTF8.GetBytes(testStr);

            for (int i = 0; i < buf.Length; i++)
            {
            }

            this.Encrypt(buf, buf.Length);

            for (int i = 0; i < buf.Length; i++)
            {
            }


            this.Decrypt(buf, buf.Length);


            for (int i = 0; i < buf.Length; i++)
            {
            }

            // The code segment is changed between the two round trips, so the second encrypt and
            // decrypt run with the altered setting.
            this.ChangeCode(1323232);

            this.Encrypt(buf, buf.Length);


            for (int i = 0; i < buf.Length; i++)
            {
            }

            this.Decrypt(buf, buf.Length);


            for (int i = 0; i < buf.Length; i++)
            {
            }

            string finalStr = System.Text.Encoding.UTF8.GetString(buf, 0, buf.Length);
        }
    }
}
