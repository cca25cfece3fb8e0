/*
 * Serial screen that holds cp_id and limit_date_string values for other code to read and write. It
 * also gives the base class a lazily built LSUser_LobbyOtherSerial collection.
 */
using System;

public class Lobby_OtherSerial : Lobby_Basic<Lobby_OtherSerial>
{
    public int cp_id { get { return m_cp_id; } set { m_cp_id = value; } }

    /// <summary>
    /// Holds a DateTime, stored in m_limit_date_string.
    /// </summary>
    public DateTime limit_date_string { get { return m_limit_date_string; } set { m_limit_date_string = value; } }

    #region メンバー

    #region メンバー変数

    object _collection;

    private int m_cp_id;

    private DateTime m_limit_date_string;

    #endregion

    #region 継承メンバー

    protected override ILoadStreamUserCollection<Lobby_OtherSerial> getLSUserCollectionClass()
    {
        return collection as ILoadStreamUserCollection<Lobby_OtherSerial>;
    }
    #endregion

    #endregion

    #region プロパティ

    object collection
    {
        get
        {
            if (_collection == null)
            {
                // Built on the first read and tied to the gameObject of LocationEntityBase's
                // instance.
                _collection = new LSUser_LobbyOtherSerial<Lobby_OtherSerial>() { gameObject = LocationEntityBase<Lobby_OtherSerial>.getInstance().gameObject };
            }
            return _collection;
        }
    }

    #endregion
}
