/// <summary>
/// 普通类单例
/// </summary>
public class Single<T> where T : class, new()
{
    private static T m_instance;

    private static readonly object m_lock = new object();

    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                // Double-checked locking: the second null test stops two threads that both passed
                // the first from each creating an instance.
                lock (m_lock)
                {
                    if (m_instance == null)
                    {
                        // Created lazily on the first read of Instance.
                        m_instance = System.Activator.CreateInstance<T>();
                    }
                }
            }
            return m_instance;
        }
    }
}
