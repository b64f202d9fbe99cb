using System;

public static class Account
{
    static int level;

    public static event Action<int> OnLevelChanged;

    public static int Level
    {
        get { return level; }
        set
        {
            level = value;

            if (OnLevelChanged != null)
            {
                OnLevelChanged(level);
            }
        }
    }
}
