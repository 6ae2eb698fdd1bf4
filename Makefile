# make test:    install what is missing, build the native stand-ins and the tests, run the tests
#               under 32-bit Mono (the adapter's unmanaged methods need Mono; its layouts 32 bits).
# make example: the same for example/Example.csproj, with stubs/phone.txt as the phone.
# Needs root on Debian (apt-get) and the .NET SDK.

SHELL  := /bin/bash
CONFIG := Release
BUILD  := $(CURDIR)/build
CRT    := $(BUILD)/libomsicrt.so
MODULE := $(BUILD)/libomsimodule.so
MONO_DIR := $(BUILD)/mono32
MONO   := $(MONO_DIR)/usr/bin/mono-sgen
XUNIT  := $(HOME)/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.x86.exe
TEST_OUT := tests/bin/$(CONFIG)/net48
EXAMPLE_OUT := example/bin/$(CONFIG)/net48

ARCH := $(shell uname -m)
ifeq ($(ARCH),x86_64)
  DEB_ARCH := i386
  CXX32    := g++ -m32
  CXX_PKGS := g++-multilib
else ifeq ($(ARCH),aarch64)
  DEB_ARCH := armhf
  CXX32    := arm-linux-gnueabihf-g++
  CXX_PKGS := g++-arm-linux-gnueabihf libstdc++6:armhf
endif
PACKAGES := mono-runtime mono-devel $(CXX_PKGS) libc6:$(DEB_ARCH) zlib1g:$(DEB_ARCH) libgssapi-krb5-2:$(DEB_ARCH)
NO_32BIT := echo "error: this $(ARCH) machine cannot run 32-bit x86 or ARM code, which the adapter's Mono needs" >&2; exit 1

# Mono finds libomsicrt.so (the dllmap target) on the library path; tests and the example find
# the module stand-in through OMSI_MODULE_PATH or their first argument.
RUN := MONO_CONFIG=$(MONO_DIR)/config LD_LIBRARY_PATH=$(BUILD) OMSI_MODULE_PATH=$(MODULE) $(MONO)

.PHONY: test example deps runtime clean

test: $(CRT) $(MODULE) runtime
	dotnet build tests/Tests.csproj -c $(CONFIG) -nologo
	cp $(CRT) $(TEST_OUT)/
	$(RUN) $(XUNIT) $(TEST_OUT)/Tests.dll -noshadow

example: $(CRT) $(MODULE) runtime
	dotnet build example/Example.csproj -c $(CONFIG) -nologo
	cp $(CRT) $(EXAMPLE_OUT)/
	OMSI_PHONE_FILE=$(CURDIR)/stubs/phone.txt $(RUN) $(EXAMPLE_OUT)/Example.exe $(MODULE)

# Debian packages: the amd64 Mono supplies the class libraries, the foreign-architecture
# libraries serve the 32-bit mono-sgen extracted below.
deps:
	@[ -n "$(DEB_ARCH)" ] || { $(NO_32BIT); }
	@missing=$$(for p in $(PACKAGES); do \
	    dpkg-query -W -f='$${Status}' $$p 2>/dev/null | grep -q 'ok installed' || echo $$p; done); \
	if [ -n "$$missing" ]; then \
	    echo "installing $$missing"; \
	    dpkg --add-architecture $(DEB_ARCH) && apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $$missing; \
	fi

# The 32-bit runtime cannot be installed beside the 64-bit one, so it is unpacked here.
$(MONO): | deps
	rm -rf $(MONO_DIR) && mkdir -p $(MONO_DIR)/debs
	cd $(MONO_DIR)/debs && PKGS="mono-runtime-sgen:$(DEB_ARCH) mono-runtime-common:$(DEB_ARCH)" && \
	    { apt-get download $$PKGS || { apt-get update && apt-get download $$PKGS; }; }
	for deb in $(MONO_DIR)/debs/*.deb; do dpkg -x $$deb $(MONO_DIR); done
	touch $@

$(MONO_DIR)/config: $(MONO)
	sed 's|$$mono_libdir|$(MONO_DIR)/usr/lib|g' $(MONO_DIR)/etc/mono/config > $@

runtime: $(MONO) $(MONO_DIR)/config
	@$(MONO) --version >/dev/null 2>&1 || { $(NO_32BIT); }

$(CRT): stubs/crt.cpp stubs/omsi.h | deps
	@mkdir -p $(BUILD)
	$(CXX32) -shared -fPIC -O1 -o $@ stubs/crt.cpp

$(MODULE): stubs/module.cpp stubs/omsi.h | deps
	@mkdir -p $(BUILD)
	$(CXX32) -shared -fPIC -O1 -std=c++17 -o $@ stubs/module.cpp -lpthread

clean:
	rm -rf $(BUILD) src/bin src/obj tests/bin tests/obj example/bin example/obj
