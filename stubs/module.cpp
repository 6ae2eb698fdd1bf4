/*
 * Stand-in for the manufacturer's native module and the phone behind it: it implements the
 * module side of omsi.h and simulates one phone described by the file named in the
 * environment variable OMSI_PHONE_FILE (read by CreateOmsiManufacturer; missing = empty phone).
 *
 * Phone description file: UTF-8, one record per line, fields separated by whitespace,
 * "double quoted" fields may hold spaces (\" \\ \n escapes), # starts a comment. FLAGS is six
 * 0/1 characters: usage, backup, partial backup, recovery, settings, self-test supported.
 *   credentials USER PASSWORD              LogOn credentials
 *   connection ID STATE "DESCRIPTION"      STATE: connected | disconnected | pending
 *   identity IMEI ESN MEID
 *   model NAME                             the phone's model name
 *   hardware ID                            hardware id
 *   serial NUMBER                          serial number
 *   firmware ID                            id of the phone's current firmware
 *   offer ID VERSION CONFIG "DESCRIPTION"  a firmware version on offer
 *   update RECOMMENDED SUPPORTED           0/1: update recommended, high-level update supported
 *   support FLAGS                          the phone's function support
 *   image "TEXT"                           the phone's model image (the text's bytes)
 *   phonemodel NAME FLAGS "IMAGE" HW...    a phone model and its connection hardware
 *   extended PSN WARRANTY PRI ERI PRL NAMS ERI-SUPPORTED PRL-SUPPORTED
 *   productserial NUMBER                   terminal product serial number
 *   usage TALK OPERATION                   usage times
 *   backupoption ID DEFAULT "DESCRIPTION"  partial backup option (ID = a settings category)
 *   setting CATEGORY NAME "VALUE"          user data
 *   selftest PART pass|fail
 *   test MODEL NAME pass|fail|ask "QUESTION"   manual test; ask = yes/no question to the user
 *   unimplemented METHOD...                adapter method names reported as unimplemented
 * If the current firmware is not on offer, its version counts as "" (older than any offer).
 */
#include "omsi.h"
#include <cctype>
#include <chrono>
#include <condition_variable>
#include <cstdio>
#include <cstdlib>
#include <cstring>
#include <map>
#include <memory>
#include <mutex>
#include <sstream>
#include <string>
#include <thread>
#include <vector>

typedef std::vector<std::string> Strings;

/* ---- text helpers ---- */
static std::u16string toU16(const std::string& s) {
    std::u16string r;
    for (size_t i = 0; i < s.size();) {
        unsigned c = (unsigned char)s[i++];
        int n = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (n) c &= 0x3F >> n;
        for (; n && i < s.size() && ((unsigned char)s[i] & 0xC0) == 0x80; n--) c = c << 6 | (s[i++] & 0x3F);
        if (c >= 0x10000) {
            c -= 0x10000;
            r += char16_t(0xD800 + (c >> 10));
            c = 0xDC00 + (c & 0x3FF);
        }
        r += char16_t(c);
    }
    return r;
}

static std::string u8(const wchar* p) {
    static const unsigned char lead[] = {0, 0xC0, 0xE0, 0xF0};
    std::string r;
    for (; p && *p; p++) {
        unsigned c = *p;
        if (c >= 0xD800 && c < 0xDC00 && p[1] >= 0xDC00 && p[1] < 0xE000) c = 0x10000 + ((c - 0xD800) << 10) + (*++p - 0xDC00);
        int n = c < 0x80 ? 0 : c < 0x800 ? 1 : c < 0x10000 ? 2 : 3;
        r += char(lead[n] | c >> 6 * n);
        while (n--) r += char(0x80 | (c >> 6 * n & 0x3F));
    }
    return r;
}

/* A UTF-16 copy of a UTF-8 string that lives until the end of the full expression. */
struct W {
    std::u16string s;
    W(const std::string& text) : s(toU16(text)) {}
    operator const wchar*() const { return s.c_str(); }
};

static Strings strings(IStringList* list) {
    Strings r;
    for (uint32_t i = 0, n = list ? list->GetStringListCount() : 0; i < n; i++) r.push_back(u8(list->GetStringListAt(i)));
    return r;
}

static std::string bytes(IBinary* b) {
    const uint8_t* d = b ? b->GetBinaryData() : nullptr;
    return d ? std::string((const char*)d, b->GetBinarySize()) : std::string();
}

static void setBytes(IBinary* b, const std::string& s) {
    if (b) b->SetBinaryData((const uint8_t*)s.data(), s.size());
}

static bool readFile(const std::string& path, std::string& out) {
    FILE* f = path.empty() ? nullptr : fopen(path.c_str(), "rb");
    if (!f) return false;
    char buf[4096];
    out.clear();
    for (size_t n; (n = fread(buf, 1, sizeof buf, f)) > 0;) out.append(buf, n);
    bool ok = !ferror(f);
    fclose(f);
    return ok;
}

static bool writeFile(const std::string& path, const std::string& data) {
    FILE* f = path.empty() ? nullptr : fopen(path.c_str(), "wb");
    if (!f) return false;
    bool ok = fwrite(data.data(), 1, data.size(), f) == data.size();
    return fclose(f) == 0 && ok;
}

static std::string pathOf(ISettingsFile* f) { return f ? u8(f->GetSettingsFilePath()) : std::string(); }

/* ---- XML: escaping and a tiny parser (elements and attributes; text is ignored) ---- */
static std::string esc(const std::string& s) {
    std::string r;
    for (char c : s) r += c == '&' ? "&amp;" : c == '<' ? "&lt;" : c == '>' ? "&gt;" : c == '"' ? "&quot;" : std::string(1, c);
    return r;
}

static std::string unesc(const std::string& s) {
    static const char* const ents[][2] = {{"&amp;", "&"}, {"&lt;", "<"}, {"&gt;", ">"}, {"&quot;", "\""}, {"&apos;", "'"}};
    std::string r;
    for (size_t i = 0; i < s.size(); i++) {
        const char* const* e = nullptr;
        for (auto& en : ents)
            if (!s.compare(i, strlen(en[0]), en[0])) e = en;
        if (e) i += strlen(e[0]) - 1;
        r += e ? e[1] : std::string(1, s[i]);
    }
    return r;
}

struct Node {
    std::string name;
    std::vector<std::pair<std::string, std::string>> attrs;
    std::vector<Node> kids;
    const std::string* attr(const char* n) const {
        for (auto& a : attrs)
            if (a.first == n) return &a.second;
        return nullptr;
    }
};

struct XmlParser {
    const char *p, *e;
    bool at(const char* s) const { return size_t(e - p) >= strlen(s) && !memcmp(p, s, strlen(s)); }
    bool skipPast(const char* s) {
        for (; p < e; p++)
            if (at(s)) return p += strlen(s), true;
        return false;
    }
    void ws() {
        while (p < e && isspace((unsigned char)*p)) p++;
    }
    bool misc() { /* whitespace, <?...?>, comments, <!DOCTYPE ...> */
        for (ws(); at("<?") || at("<!"); ws())
            if (!skipPast(at("<?") ? "?>" : at("<!--") ? "-->" : ">")) return false;
        return true;
    }
    std::string name() {
        const char* s = p;
        while (p < e && (isalnum((unsigned char)*p) || (*p && strchr("_-.:", *p)))) p++;
        return std::string(s, p);
    }
    bool element(Node& n, int depth) {
        if (depth > 64 || !at("<")) return false;
        p++;
        if ((n.name = name()).empty()) return false;
        for (;;) {
            ws();
            if (at("/>")) return p += 2, true;
            if (at(">")) break;
            std::string a = name();
            ws();
            if (a.empty() || !at("=")) return false;
            p++;
            ws();
            if (p >= e || (*p != '"' && *p != '\'')) return false;
            const char q = *p++, *s = p;
            while (p < e && *p != q) p++;
            if (p >= e) return false;
            n.attrs.push_back({a, unesc(std::string(s, p++))});
        }
        for (p++;;) {
            while (p < e && *p != '<') p++;
            if (p >= e) return false;
            if (at("<!--")) {
                if (!skipPast("-->")) return false;
            } else if (at("</")) {
                p += 2;
                if (name() != n.name) return false;
                ws();
                return at(">") ? (p++, true) : false;
            } else {
                n.kids.emplace_back();
                if (!element(n.kids.back(), depth + 1)) return false;
            }
        }
    }
};

static bool parseXml(const std::string& s, Node& root) {
    XmlParser x{s.data(), s.data() + s.size()};
    if (x.at("\xEF\xBB\xBF")) x.p += 3;
    return x.misc() && x.element(root, 0) && x.misc() && x.p == x.e;
}

/* ---- settings: categories of (name, value) in file order ---- */
struct Category {
    std::string name;
    std::vector<std::pair<std::string, std::string>> items;
};
typedef std::vector<Category> Settings;

static Category* findCat(Settings& s, const std::string& name) {
    for (auto& c : s)
        if (c.name == name) return &c;
    return nullptr;
}

static Category& category(Settings& s, const std::string& name) {
    if (Category* c = findCat(s, name)) return *c;
    s.push_back({name, {}});
    return s.back();
}

static void put(Category& c, const std::string& name, const std::string& value) {
    for (auto& i : c.items)
        if (i.first == name) return void(i.second = value);
    c.items.push_back({name, value});
}

static std::string settingsXml(const Settings& s, bool values) {
    std::string x = "<Settings>";
    for (auto& c : s) {
        x += "<Category Name=\"" + esc(c.name) + "\">";
        for (auto& i : c.items) x += "<Setting Name=\"" + esc(i.first) + (values ? "\" Value=\"" + esc(i.second) : "") + "\"/>";
        x += "</Category>";
    }
    return x + "</Settings>";
}

static bool parseSettings(const std::string& xml, Settings& out) {
    Node root;
    if (!parseXml(xml, root) || root.name != "Settings") return false;
    for (auto& c : root.kids) {
        const std::string* cn = c.attr("Name");
        if (c.name != "Category" || !cn) return false;
        Category& cat = category(out, *cn);
        for (auto& s : c.kids) {
            const std::string *sn = s.attr("Name"), *sv = s.attr("Value");
            if (s.name != "Setting" || !sn) return false;
            put(cat, *sn, sv ? *sv : "");
        }
    }
    return true;
}

static bool collectTests(const Node& n, Strings& out) {
    if (n.name == "Test") {
        const std::string* a = n.attr("Name");
        if (!a) return false;
        out.push_back(*a);
    }
    for (auto& k : n.kids)
        if (!collectTests(k, out)) return false;
    return true;
}

/* ---- callbacks ---- */
struct Progress : CProgress {
    uint32_t OMSI_CALL GetProgressPercent() override { return percent; }
    const wchar* OMSI_CALL GetProgressMessage() override { return message.data; }
    int OMSI_CALL GetProgressStep() override { return step; }
    int OMSI_CALL GetProgressTotal() override { return total; }
};

static void progress(IOmsiClient* client, const wchar* action, int step, int total, const std::string& text) {
    if (!client) return;
    std::u16string m = toU16(text);
    Progress p{};
    p.percent = step * 100 / total;
    p.step = step;
    p.total = total;
    p.message.length = p.message.capacity = m.size();
    p.message.data = (wchar*)malloc((m.size() + 1) * sizeof(wchar));
    memcpy(p.message.data, m.c_str(), (m.size() + 1) * sizeof(wchar));
    client->Progress(action, &p);
    free(p.message.data);
}

/* Asks the user; without a client the question counts as cancelled. */
static int ask(IOmsiClient* client, const wchar* action, int code, const std::string& title, const std::string& text,
               int choices) {
    return client ? client->UserInteraction(action, code, 1, W(title), W(text), nullptr, 0, choices) : OMSI_ID_CANCEL;
}

static void setSupport(IFunctionSupport* s, const std::string& flags) {
    auto on = [&](size_t i) { return int(i < flags.size() && flags[i] == '1'); };
    s->SetUsageSupported(on(0));
    s->SetBackupSupported(on(1));
    s->SetPartialBackupSupported(on(2));
    s->SetRecoverySupported(on(3));
    s->SetSettingsSupported(on(4));
    s->SetSelfTestSupported(on(5));
}

/* ---- the simulated phone ---- */
enum { DISCONNECTED, CONNECTED, PENDING };
struct Connection { std::string id; int state; std::string description; };
struct Firmware { std::string id, version, config, description; };
struct Model { std::string name, support, image; Strings hardware; };
struct Option { std::string id; int isDefault; std::string description; };
struct Test { std::string model, name, kind, question; };
struct Session { std::string language, country, proxy[5], clientWsUrl, user; int offline; };

static Strings tokens(const std::string& line) {
    Strings f;
    for (size_t i = 0;;) {
        while (i < line.size() && isspace((unsigned char)line[i])) i++;
        if (i >= line.size() || line[i] == '#') return f;
        std::string t;
        if (line[i] == '"') {
            for (i++; i < line.size() && line[i] != '"'; i++) {
                if (line[i] == '\\' && i + 1 < line.size()) i++, t += line[i] == 'n' ? '\n' : line[i];
                else t += line[i];
            }
            i++;
        } else {
            while (i < line.size() && !isspace((unsigned char)line[i])) t += line[i++];
        }
        f.push_back(t);
    }
}

struct Phone {
    /* from the phone file */
    std::string user, password, imei, esn, meid, model, hardware, serial, firmware, support, image, productSerial, ext[5];
    int recommended = 0, highLevel = 0, extNum[3] = {}, talk = 0, operation = 0;
    std::vector<Connection> connections;
    std::vector<Firmware> offers;
    std::vector<Model> models;
    std::vector<Option> options;
    std::vector<std::pair<std::string, bool>> selfTests;
    std::vector<Test> tests;
    Strings unimplemented;
    Settings defaults, settings;
    /* guarded by mu: connection states, alert, threads, down */
    std::mutex mu;
    std::condition_variable cv;
    IOmsiConnectionAlert* alert = nullptr;
    int threads = 0;
    bool down = false;
    /* used by adapter calls only */
    IOmsiClient *client = nullptr, *extClient = nullptr;
    std::string wsUrl, currentSession;
    std::map<std::string, Session> sessions;
    int filter = 0, downgrade = 0, backupCount = 0;
    std::map<std::string, Settings> backups;
    std::vector<ISettingsFile*> queue;

    void load(const char* path) {
        std::string text, line;
        if (!path || !readFile(path, text)) return;
        std::istringstream in(text);
        while (std::getline(in, line)) {
            Strings f = tokens(line);
            if (f.empty()) continue;
            auto a = [&](size_t i) { return i < f.size() ? f[i] : std::string(); };
            auto n = [&](size_t i) { return atoi(a(i).c_str()); };
            const std::string& k = f[0];
            if (k == "credentials") user = a(1), password = a(2);
            else if (k == "connection")
                connections.push_back({a(1), a(2) == "connected" ? CONNECTED : a(2) == "pending" ? PENDING : DISCONNECTED, a(3)});
            else if (k == "identity") imei = a(1), esn = a(2), meid = a(3);
            else if (k == "model") model = a(1);
            else if (k == "hardware") hardware = a(1);
            else if (k == "serial") serial = a(1);
            else if (k == "firmware") firmware = a(1);
            else if (k == "offer") offers.push_back({a(1), a(2), a(3), a(4)});
            else if (k == "update") recommended = n(1), highLevel = n(2);
            else if (k == "support") support = a(1);
            else if (k == "image") image = a(1);
            else if (k == "phonemodel")
                models.push_back({a(1), a(2), a(3), Strings(f.begin() + std::min<size_t>(4, f.size()), f.end())});
            else if (k == "extended") {
                for (int i = 0; i < 5; i++) ext[i] = a(i + 1);
                for (int i = 0; i < 3; i++) extNum[i] = n(i + 6);
            } else if (k == "productserial") productSerial = a(1);
            else if (k == "usage") talk = n(1), operation = n(2);
            else if (k == "backupoption") options.push_back({a(1), n(2), a(3)});
            else if (k == "setting") put(category(defaults, a(1)), a(2), a(3));
            else if (k == "selftest") selfTests.push_back({a(1), a(2) == "pass"});
            else if (k == "test") tests.push_back({a(1), a(2), a(3), a(4)});
            else if (k == "unimplemented") unimplemented.insert(unimplemented.end(), f.begin() + 1, f.end());
        }
        settings = defaults;
    }

    void listUnimplemented(IStringList* list) {
        for (auto& m : unimplemented)
            if (list) list->Add(W(m));
    }

    void shutdown() {
        std::unique_lock<std::mutex> l(mu);
        down = true;
        cv.notify_all();
        cv.wait(l, [&] { return threads == 0; });
        alert = nullptr;
        client = extClient = nullptr;
    }

    /* A pending connection connects by itself shortly after it was listed. */
    static void connectLater(std::shared_ptr<Phone> self, std::string id) {
        std::lock_guard<std::mutex> g(self->mu);
        self->threads++;
        std::thread([self, id] {
            std::unique_lock<std::mutex> l(self->mu);
            self->cv.wait_for(l, std::chrono::milliseconds(150), [&] { return self->down; });
            IOmsiConnectionAlert* a = nullptr;
            std::string description;
            for (auto& c : self->connections)
                if (!self->down && c.id == id && c.state == PENDING)
                    c.state = CONNECTED, a = self->alert, description = c.description;
            l.unlock();
            if (a) a->PhoneConnected(W(id), 1, W(description));
            l.lock();
            self->threads--;
            self->cv.notify_all();
        }).detach();
    }

    int network() {
        auto s = sessions.find(currentSession);
        return wsUrl.empty() || (s != sessions.end() && s->second.offline) ? OMSI_NETWRK_CONNECTION_ERROR : OMSI_OK;
    }

    int connection(const wchar* id, std::string* description = nullptr) {
        std::string s = u8(id);
        std::lock_guard<std::mutex> l(mu);
        for (auto& c : connections)
            if (c.id == s) {
                if (description) *description = c.description;
                return c.state == CONNECTED ? OMSI_OK : OMSI_DL_DEVICE_DISCONNECTED;
            }
        return OMSI_UNIT_NOT_FOUND;
    }

    int phoneId(IPhoneIdentifier* id) { return id && u8(id->GetPhoneImei()) != imei ? OMSI_FAILED_IMEI_COMPARISON : OMSI_OK; }

    int access(const wchar* connectionId, IPhoneIdentifier* id) {
        int r = connection(connectionId);
        return r ? r : phoneId(id);
    }

    int extAccess(const wchar* sessionId, const wchar* connectionId) {
        return sessions.count(u8(sessionId)) ? connection(connectionId) : OMSI_UNKNOWN_SESSION;
    }

    const Firmware* offer(const std::string& id) {
        for (auto& f : offers)
            if (f.id == id) return &f;
        return nullptr;
    }

    std::string currentVersion() {
        const Firmware* f = offer(firmware);
        return f ? f->version : std::string();
    }

    bool passes(const Firmware& f) {
        int c = f.version.compare(currentVersion());
        return filter == 0 || c > 0 || (c < 0 && downgrade);
    }

    bool knownModel(const std::string& name) {
        for (auto& m : models)
            if (m.name == name) return true;
        return name == model;
    }

    bool isOption(const std::string& id) {
        for (auto& o : options)
            if (o.id == id) return true;
        return false;
    }

    void fillUpdate(IUpdateInformation* u) {
        const Firmware* best = nullptr;
        for (auto& f : offers) {
            if (!passes(f)) continue;
            IFirmwareVersion* v = u->GetUpdateFirmwareList()->Add();
            v->SetFirmwareVersionID(W(f.id));
            v->SetFirmwareVersionString(W(f.version));
            v->SetProductConfiguration(W(f.config));
            v->SetFirmwareDescription(W(f.description));
            if (!best || f.version.compare(best->version) > 0) best = &f;
        }
        u->SetFirmwareId(W(best ? best->id : ""));
        u->SetUpdateRecommended(recommended && best && best->version.compare(currentVersion()) > 0);
        u->SetUpdateSupported(highLevel);
    }

    void fillModel(IPhoneModelInformation* m, const Model& md) {
        m->SetModelInfoName(W(md.name));
        for (auto& h : md.hardware) m->GetModelStringList()->Add(W(h));
        setSupport(m->GetModelFunctionSupport(), md.support);
        setBytes(m->GetModelBinary(), md.image);
    }

    /* The named categories (all when none are named); an unknown one is an invalid request. */
    int select(const Strings& names, Settings& out) {
        if (names.empty()) out = settings;
        for (auto& n : names) {
            Category* c = findCat(settings, n);
            if (!c) return OMSI_INVALID_REQUEST;
            if (!findCat(out, n)) out.push_back(*c);
        }
        return OMSI_OK;
    }

    int apply(const std::string& xml) {
        Settings in;
        if (!parseSettings(xml, in)) return OMSI_XML_ERROR;
        for (auto& c : in)
            if (!findCat(settings, c.name)) return OMSI_INVALID_REQUEST;
        for (auto& c : in)
            for (auto& i : c.items) put(*findCat(settings, c.name), i.first, i.second);
        return OMSI_OK;
    }

    void restore(const std::string& id, bool keep, IStringList* failed) {
        for (auto& c : backups[id]) {
            Category* mine = findCat(settings, c.name);
            if (!mine) {
                if (failed) failed->Add(W(c.name));
                continue;
            }
            for (auto& i : c.items) put(*mine, i.first, i.second);
        }
        if (!keep) backups.erase(id);
    }
};

/* ---- the module's objects ---- */
struct Manufacturer : IOmsiManufacturer {
    std::shared_ptr<Phone> ph;
    explicit Manufacturer(std::shared_ptr<Phone> p) : ph(std::move(p)) {}

    void OMSI_CALL GetUnimplementedMethods(IStringList* list) override { ph->listUnimplemented(list); }
    void OMSI_CALL SetOmsiClient(IOmsiClient* client) override { ph->client = client; }
    void OMSI_CALL SetConnectionAlert(IOmsiConnectionAlert* alert) override {
        std::lock_guard<std::mutex> l(ph->mu);
        ph->alert = alert;
    }
    void OMSI_CALL ModuleShutdown() override { ph->shutdown(); }
    void OMSI_CALL SetModuleWSUrl(const wchar* url) override { ph->wsUrl = u8(url); }

    int OMSI_CALL LogOn(const wchar* user, const wchar* password) override {
        if (int r = ph->network()) return r;
        return u8(user) == ph->user && u8(password) == ph->password ? OMSI_OK : OMSI_AUTHENTICATION_FAILED;
    }

    int OMSI_CALL GetAllConnections(const wchar*, IDeviceConnectionList* list) override {
        std::vector<Connection> now;
        {
            std::lock_guard<std::mutex> l(ph->mu);
            now = ph->connections;
        }
        for (auto& c : now)
            if (list) list->Add(W(c.id), c.state == CONNECTED, W(c.description));
        for (auto& c : now)
            if (c.state == PENDING) Phone::connectLater(ph, c.id);
        return OMSI_OK;
    }

    int OMSI_CALL GetPhoneInfo(const wchar*, const wchar* connectionId, int includeUpdate, IPhoneInformation* info,
                               IUpdateInformation* update) override {
        Phone& p = *ph;
        int r = includeUpdate ? p.network() : OMSI_OK;
        if (r || (r = p.connection(connectionId))) return r;
        if (info) {
            IPhoneIdentifier* id = info->GetPhoneIdentifier();
            id->SetPhoneImei(W(p.imei));
            id->SetPhoneEsn(W(p.esn));
            id->SetPhoneMeid(W(p.meid));
            IFirmwareVersion* fw = info->GetFirmwareVersion();
            fw->SetFirmwareVersionID(W(p.firmware));
            if (const Firmware* f = p.offer(p.firmware)) {
                fw->SetFirmwareVersionString(W(f->version));
                fw->SetProductConfiguration(W(f->config));
                fw->SetFirmwareDescription(W(f->description));
            }
            info->SetHardwareId(W(p.hardware));
            info->SetModelName(W(p.model));
            info->SetSerialNumber(W(p.serial));
            for (auto& o : p.options) {
                IPartialBackupOption* po = info->GetPartialBackupOptions()->Add();
                po->SetOptionId(W(o.id));
                po->SetOptionDefault(o.isDefault);
                po->SetOptionDescription(W(o.description));
            }
            setSupport(info->GetFunctionSupport(), p.support);
            setBytes(info->GetBinary(), p.image);
        }
        if (includeUpdate && update) p.fillUpdate(update);
        return OMSI_OK;
    }

    int OMSI_CALL GetAllPhoneModels(const wchar*, IPhoneModelInformationList* list) override {
        for (auto& m : ph->models)
            if (list) ph->fillModel(list->Add(), m);
        return OMSI_OK;
    }

    int OMSI_CALL GetUsageInfo(const wchar*, const wchar* connectionId, IPhoneIdentifier* id, int* talk,
                               int* operation) override {
        if (int r = ph->access(connectionId, id)) return r;
        if (talk) *talk = ph->talk;
        if (operation) *operation = ph->operation;
        return OMSI_OK;
    }

    int OMSI_CALL GetRecoveryUpdateInformation(const wchar*, const wchar* connectionId, const wchar* modelName,
                                               IUpdateInformation* update) override {
        int r = ph->network();
        if (r || (r = ph->connection(connectionId))) return r;
        if (!ph->knownModel(u8(modelName))) return OMSI_INVALID_REQUEST;
        if (update) ph->fillUpdate(update);
        return OMSI_OK;
    }

    int OMSI_CALL PhoneSelfTest(const wchar* action, const wchar* connectionId, int* result, IBinary* full) override {
        Phone& p = *ph;
        if (int r = p.connection(connectionId)) return r;
        std::string text;
        bool passed = true;
        int n = p.selfTests.size();
        for (int i = 0; i < n; i++) {
            auto& t = p.selfTests[i];
            progress(p.client, action, i + 1, n, "Testing " + t.first);
            text += t.first + (t.second ? ": passed\n" : ": failed\n");
            passed = passed && t.second;
        }
        if (result) *result = passed ? 0 : 1;
        setBytes(full, text);
        return OMSI_OK;
    }

    int OMSI_CALL BackupUserData(const wchar* action, const wchar* connectionId, IPhoneIdentifier* id, int fullBackup,
                                 IStringList* options, IStringList* failed, IOmsiString* backupId) override {
        Phone& p = *ph;
        if (int r = p.access(connectionId, id)) return r;
        Settings b;
        if (fullBackup) b = p.settings;
        for (auto& o : fullBackup ? Strings() : strings(options)) {
            Category* c = findCat(p.settings, o);
            if (!c && !p.isOption(o)) {
                if (failed) failed->Add(W(o));
            } else if (c && !findCat(b, o)) {
                b.push_back(*c);
            }
        }
        progress(p.client, action, 1, 2, "Reading user data");
        std::string name = "backup-" + std::to_string(++p.backupCount);
        p.backups[name] = b;
        progress(p.client, action, 2, 2, "Stored backup " + name);
        if (backupId) backupId->SetClientString(W(name));
        return OMSI_OK;
    }

    int OMSI_CALL RestoreUserData(const wchar*, const wchar* connectionId, IPhoneIdentifier* id, const wchar* backupId,
                                  int keep, IStringList* failed) override {
        if (int r = ph->access(connectionId, id)) return r;
        if (!ph->backups.count(u8(backupId))) return OMSI_FILE_NOT_FOUND;
        ph->restore(u8(backupId), keep, failed);
        return OMSI_OK;
    }

    int OMSI_CALL UpdatePhone(const wchar* action, const wchar* connectionId, IPhoneIdentifier* id, int ignorePhone,
                              const wchar*, int updateFirmware, int refurbish, const wchar* firmwareId,
                              const wchar* backupId) override {
        Phone& p = *ph;
        std::string description, backup = u8(backupId);
        int r = p.network();
        if (r || (r = p.connection(connectionId, &description)) || (!ignorePhone && (r = p.phoneId(id)))) return r;
        const Firmware* target = updateFirmware ? p.offer(u8(firmwareId)) : nullptr;
        if (updateFirmware && (!target || !p.passes(*target))) return OMSI_INVALID_REQUEST;
        if (!backup.empty() && !p.backups.count(backup)) return OMSI_FILE_NOT_FOUND;
        std::string what = target ? "update the phone to firmware version " + target->version : "restart the phone";
        if (ask(p.client, action, 1, "Update phone", "Do you want to " + what + (refurbish ? " and refurbish it?" : "?"),
                OMSI_SYSTEM_CHOICE_SET_OK_CANCEL) != OMSI_ID_OK)
            return OMSI_NO_PERMISSION;
        progress(p.client, action, 1, 4, "Preparing the phone");
        if (target) p.firmware = target->id;
        progress(p.client, action, 2, 4, target ? "Wrote firmware " + target->version : "Kept the firmware");
        if (refurbish) {
            for (auto& c : p.settings)
                for (auto& i : c.items) i.second.clear();
            for (auto it = p.backups.begin(); it != p.backups.end();) it = it->first == backup ? ++it : p.backups.erase(it);
        }
        progress(p.client, action, 3, 4, "Restarting the phone");
        IOmsiConnectionAlert* alert;
        {
            std::lock_guard<std::mutex> l(p.mu);
            alert = p.alert;
        }
        if (alert) alert->PhoneConnected(connectionId, 0, W(description));
        if (alert) alert->PhoneConnected(connectionId, 1, W(description));
        if (!backup.empty()) p.restore(backup, true, nullptr);
        progress(p.client, action, 4, 4, "Update finished");
        return OMSI_OK;
    }

    int OMSI_CALL GetSupportedSettings(const wchar*, const wchar* connectionId, IPhoneIdentifier* id, int includeDefaults,
                                       IBinary* definition, IBinary* defaults) override {
        if (int r = ph->access(connectionId, id)) return r;
        setBytes(definition, settingsXml(ph->settings, false));
        if (includeDefaults) setBytes(defaults, settingsXml(ph->defaults, true));
        return OMSI_OK;
    }

    int OMSI_CALL GetSettings(const wchar*, const wchar* connectionId, IPhoneIdentifier* id, IStringList* categories,
                              IBinary* values) override {
        Settings s;
        int r = ph->access(connectionId, id);
        if (r || (r = ph->select(strings(categories), s))) return r;
        setBytes(values, settingsXml(s, true));
        return OMSI_OK;
    }

    int OMSI_CALL SetSettings(const wchar*, const wchar* connectionId, IPhoneIdentifier* id, IBinary* settings) override {
        int r = ph->access(connectionId, id);
        return r ? r : ph->apply(bytes(settings));
    }
};

struct ManufacturerExt : IOmsiManufacturerExt {
    std::shared_ptr<Phone> ph;
    explicit ManufacturerExt(std::shared_ptr<Phone> p) : ph(std::move(p)) {}

    void OMSI_CALL GetUnimplementedMethods(IStringList* list) override { ph->listUnimplemented(list); }
    void OMSI_CALL SetOmsiClient(IOmsiClient* client) override { ph->extClient = client; }

    int OMSI_CALL SetSessionParameters(const wchar* sessionId, ISessionParameters* params) override {
        Session s{};
        if (params) {
            s.language = u8(params->GetSessionLanguage());
            s.country = u8(params->GetSessionCountry());
            s.offline = params->GetSessionOfflineMode();
            if (IProxySettings* x = params->GetSessionProxySettings()) {
                s.proxy[0] = u8(x->GetProxyAddress());
                s.proxy[1] = u8(x->GetProxyPort());
                s.proxy[2] = u8(x->GetProxyUserName());
                s.proxy[3] = u8(x->GetProxyPassword());
                s.proxy[4] = u8(x->GetProxyAutoConfigScript());
            }
            s.clientWsUrl = u8(params->GetSessionClientWsUrl());
            s.user = u8(params->GetSessionUserName());
        }
        ph->currentSession = u8(sessionId);
        ph->sessions[ph->currentSession] = s;
        return OMSI_OK;
    }

    int OMSI_CALL GetTerminalProductSerialNumber(const wchar* sessionId, const wchar* connectionId,
                                                 IOmsiString* serial) override {
        if (int r = ph->extAccess(sessionId, connectionId)) return r;
        if (serial) serial->SetClientString(W(ph->productSerial));
        return OMSI_OK;
    }

    int OMSI_CALL GetPhoneModelInformationExt(const wchar* sessionId, const wchar*, const wchar* connectionId,
                                              const wchar* productType, IPhoneModelInformation* model) override {
        if (int r = ph->extAccess(sessionId, connectionId)) return r;
        for (auto& m : ph->models)
            if (m.name == u8(productType)) {
                if (model) ph->fillModel(model, m);
                return OMSI_OK;
            }
        return OMSI_INVALID_REQUEST;
    }

    int OMSI_CALL GetExtendedPhoneInfo(const wchar* sessionId, const wchar* connectionId, IStringList* texts,
                                       int* numbers) override {
        if (int r = ph->extAccess(sessionId, connectionId)) return r;
        for (auto& t : ph->ext)
            if (texts) texts->Add(W(t));
        for (int i = 0; i < 3; i++)
            if (numbers) numbers[i] = ph->extNum[i];
        return OMSI_OK;
    }

    int OMSI_CALL QueueSettingsFile(const wchar* sessionId, const wchar* connectionId, ISettingsFile* file) override {
        if (int r = ph->extAccess(sessionId, connectionId)) return r;
        ph->queue.push_back(file);
        return OMSI_OK;
    }

    int OMSI_CALL WriteQueuedSettingsFilesToPhoneAsync(const wchar* sessionId, const wchar* action,
                                                       const wchar* connectionId) override {
        std::vector<ISettingsFile*> files;  // every write lets go of the queue: the adapter frees the files
        files.swap(ph->queue);
        if (int r = ph->extAccess(sessionId, connectionId)) return r;
        int n = files.size();
        for (int i = 0; i < n; i++) {
            std::string path = pathOf(files[i]), text;
            if (!readFile(path, text)) return OMSI_UNABLE_TO_READ_FILE;
            if (int r = ph->apply(text)) return r;
            progress(ph->extClient, action, i + 1, n, "Wrote " + path);
        }
        return OMSI_OK;
    }

    int OMSI_CALL SaveSettingsToFile(const wchar* sessionId, const wchar* connectionId, ISettingsFile* file,
                                     const wchar* settings) override {
        Settings s;
        std::string name = u8(settings);
        int r = ph->extAccess(sessionId, connectionId);
        if (r || (r = ph->select(name.empty() ? Strings() : Strings{name}, s))) return r;
        return writeFile(pathOf(file), settingsXml(s, true)) ? OMSI_OK : OMSI_UNABLE_TO_WRITE_FILE;
    }

    int OMSI_CALL LoadSettingsFromFile(const wchar* sessionId, const wchar* connectionId, ISettingsFile* file,
                                       IOmsiString* data) override {
        std::string text;
        if (int r = ph->extAccess(sessionId, connectionId)) return r;
        if (!readFile(pathOf(file), text)) return OMSI_UNABLE_TO_READ_FILE;
        if (data) data->SetClientString(W(text));
        return OMSI_OK;
    }

    int OMSI_CALL SetFirmwareVersionFilter(const wchar* sessionId, int filter, int downgradeEnabled) override {
        if (!ph->sessions.count(u8(sessionId))) return OMSI_UNKNOWN_SESSION;
        if (filter != 0 && filter != 1) return OMSI_INVALID_REQUEST;
        ph->filter = filter;
        ph->downgrade = downgradeEnabled;
        return OMSI_OK;
    }

    int OMSI_CALL GetPhoneTestDefinitions(const wchar* sessionId, const wchar*, const wchar* connectionId, const wchar* modelName,
                                          IBinary* definitions) override {
        std::string name = u8(modelName);
        if (int r = ph->extAccess(sessionId, connectionId)) return r;
        if (!ph->knownModel(name)) return OMSI_INVALID_REQUEST;
        std::string x = "<TestDefinitions Model=\"" + esc(name) + "\">";
        for (auto& t : ph->tests)
            if (t.model == name) x += "<Test Name=\"" + esc(t.name) + "\"/>";
        setBytes(definitions, x + "</TestDefinitions>");
        return OMSI_OK;
    }

    int OMSI_CALL PhoneManualTest(const wchar* sessionId, const wchar* action, const wchar* connectionId, IBinary* testSet,
                                  IBinary* result) override {
        if (int r = ph->extAccess(sessionId, connectionId)) return r;
        Node root;
        Strings names;
        if (!parseXml(bytes(testSet), root) || !collectTests(root, names)) return OMSI_XML_ERROR;
        std::vector<const Test*> run;
        for (auto& n : names) {
            run.push_back(nullptr);
            for (auto& t : ph->tests)
                if (t.model == ph->model && t.name == n) run.back() = &t;
            if (!run.back()) return OMSI_INVALID_REQUEST;
        }
        std::string x = "<TestResults>";
        for (const Test* t : run) {
            bool passed = t->kind == "pass";
            if (t->kind == "ask")
                passed = ask(ph->extClient, action, 2, t->name, t->question, OMSI_SYSTEM_CHOICE_SET_YES_NO) == OMSI_ID_YES;
            x += "<Test Name=\"" + esc(t->name) + "\" Result=\"" + (passed ? "Passed" : "Failed") + "\"/>";
        }
        setBytes(result, x + "</TestResults>");
        return OMSI_OK;
    }
};

/* ---- factories ---- */
static std::shared_ptr<Phone> lastPhone;

static void newPhone() {
    lastPhone = std::make_shared<Phone>();
    lastPhone->load(getenv("OMSI_PHONE_FILE"));
}

extern "C" __attribute__((visibility("default"))) IOmsiManufacturer* CreateOmsiManufacturer() {
    newPhone();
    return new Manufacturer(lastPhone);
}

extern "C" __attribute__((visibility("default"))) IOmsiManufacturerExt* CreateOmsiManufacturerExt() {
    if (!lastPhone) newPhone();
    return new ManufacturerExt(lastPhone);
}
